// Stand-in for the Unity 4 engine's WWW: a real HTTP GET (or POST of a WWWForm) on a background task, which
// a coroutine can yield on. Addresses go through the process's HTTP proxy setting (HttpClient.DefaultProxy),
// which is how the host or a test points the game's placeholder hosts at this machine.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine {
	public class WWW : IAwaitable {
		readonly string address;
		volatile bool done;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) : this(url, (HttpContent)null) {
		}

		public WWW(string url, WWWForm form) : this(url, form.Content()) {
		}

		WWW(string url, HttpContent post) {
			address = url;
			Task.Run(() => Fetch(post));
		}

		void Fetch(HttpContent post) {
			try {
				using (HttpClient client = new HttpClient()) {
					HttpResponseMessage response = post == null ? client.GetAsync(address).Result : client.PostAsync(address, post).Result;
					body = response.Content.ReadAsByteArrayAsync().Result;
					if (!response.IsSuccessStatusCode) {
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e.GetBaseException().Message;
			}
			done = true;
		}

		public string url {
			get { return address; }
		}

		public bool isDone {
			get { return done; }
		}

		// Null on success, as in the engine.
		public string error {
			get { return done ? failure : null; }
		}

		public byte[] bytes {
			get { return done ? body : new byte[0]; }
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
		}

		public string data {
			get { return text; }
		}

		// The downloaded PNG or JPEG, decoded by StbImageSharp, becomes the texture's size and pixels.
		public void LoadImageIntoTexture(Texture2D tex) {
			ImageResult image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			tex.Load(image.Width, image.Height, image.Data);
		}

		public void Dispose() {
		}
	}
}
