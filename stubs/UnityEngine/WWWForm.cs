// Stand-in for the Unity 4 engine's WWWForm: fields and files that WWW posts, url-encoded or, with a file,
// as multipart form data.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine {
	public class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<ByteArrayContent> files = new List<ByteArrayContent>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		/// <summary>
		/// A null mimeType makes MediaTypeHeaderValue throw in this stub, whereas Unity's WWWForm
		/// falls back to application/octet-stream.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) {
			ByteArrayContent file = new ByteArrayContent(contents);
			file.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fieldName + "\"", FileName = "\"" + fileName + "\"" };
			files.Add(file);
		}

		internal HttpContent Content() {
			if (files.Count == 0) {
				return new FormUrlEncodedContent(fields);
			}
			MultipartFormDataContent content = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> field in fields) {
				content.Add(new StringContent(field.Value), field.Key);
			}
			foreach (ByteArrayContent file in files) {
				content.Add(file);
			}
			return content;
		}
	}
}
