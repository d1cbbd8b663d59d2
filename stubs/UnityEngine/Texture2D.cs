// Stand-in for the Unity 4 engine's Texture2D: a real pixel array. ReadPixels copies from the active
// RenderTexture or the screen, where nothing is drawn, so it reads black. EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public class Texture2D : Texture {
		public readonly TextureFormat format;
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) {
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) {
				pixels[y * width + x] = color;
			}
		}

		public void Apply() {
		}

		public void Apply(bool updateMipmaps) {
		}

		public void ReadPixels(Rect source, int destX, int destY) {
			ReadPixels(source, destX, destY, true);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					SetPixel(destX + x, destY + y, Color.black);
				}
			}
		}

		// A decoded picture's size and RGBA bytes, whose rows go top-down where the engine's go bottom-up.
		internal void Load(int width, int height, byte[] rgba) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) {
				int at = ((height - 1 - i / width) * width + i % width) * 4;
				pixels[i] = new Color32(rgba[at], rgba[at + 1], rgba[at + 2], rgba[at + 3]);
			}
		}

		internal override Object CloneAsset() {
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}

		// An 8-bit RGBA (or RGB for formats without alpha) PNG of the pixels, bottom row last as in the engine.
		public byte[] EncodeToPNG() {
			bool alpha = format != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				for (int y = height - 1; y >= 0; y--) {
					z.WriteByte(0);
					for (int x = 0; x < width; x++) {
						Color32 c = pixels[y * width + x];
						z.WriteByte(c.r);
						z.WriteByte(c.g);
						z.WriteByte(c.b);
						if (alpha) {
							z.WriteByte(c.a);
						}
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] into, int at, int value) {
			into[at] = (byte)(value >> 24);
			into[at + 1] = (byte)(value >> 16);
			into[at + 2] = (byte)(value >> 8);
			into[at + 3] = (byte)value;
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] buffer = new byte[data.Length + 12];
			BigEndian(buffer, 0, data.Length);
			for (int i = 0; i < 4; i++) {
				buffer[4 + i] = (byte)type[i];
			}
			Array.Copy(data, 0, buffer, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++) {
				crc ^= buffer[i];
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			BigEndian(buffer, data.Length + 8, (int)~crc);
			png.Write(buffer, 0, buffer.Length);
		}
	}

	public enum TextureFormat {
		RGB24 = 3,
		ARGB32 = 5
	}
}
