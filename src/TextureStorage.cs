/*
 * Encodes a texture as PNG and writes it to a Skins folder beside the data path, named by static
 * SkinName.
 */
using System.IO;
using UnityEngine;

public class TextureStorage : MonoBehaviour
{
	public static string SkinName = "Name";

	private void Start()
	{
	}

	public static void saveTexture(Texture2D texture)
	{
		byte[] _bytes = texture.EncodeToPNG();
		MonoBehaviour.print("SAve" + SkinName);
		File.WriteAllBytes(Application.dataPath + "/../Skins/" + SkinName + ".png", _bytes);
	}
}
