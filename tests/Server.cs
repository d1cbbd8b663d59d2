/*
 * Constructing the server starts the listener on a free loopback port and points HttpClient's
 * default proxy at it, and a background loop hands each accepted connection to Answer on its own
 * task. Dispose puts the saved proxy back and stops the listener, which makes the pending accept
 * throw and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// A server on 127.0.0.1 that the game's placeholder hosts reach through the HTTP proxy setting: it answers each
// request with the page named by its path, or 404, and keeps each request and the paths asked; pages and requests
// are Latin-1 text, so bytes stay bytes.
sealed class Server : IDisposable {
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	/// <summary>
	/// Captured before the constructor replaces the default, so that Dispose can restore it.
	/// </summary>
	readonly IWebProxy proxy = HttpClient.DefaultProxy;
	public readonly ConcurrentQueue<string> asked = new ConcurrentQueue<string>();
	public readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

	public Server(Dictionary<string, string> pages) {
		listener.Start();
		// Port 0 let the system choose a port, which is read back here for the proxy address.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task.Run(() => {
			try {
				while (true) {
					TcpClient client = listener.AcceptTcpClient();
					Task.Run(() => Answer(client, pages));
				}
			} catch (SocketException) {
			} catch (ObjectDisposedException) {
			}
		});
	}

	void Answer(TcpClient client, Dictionary<string, string> pages) {
		using (client) {
			NetworkStream stream = client.GetStream();
			MemoryStream request = new MemoryStream();
			byte[] buffer = new byte[8192];
			int length = -1;
			// length stays -1 until the blank line ending the headers arrives; for example,
			// headers ending at index 100 with Content-Length: 10 give 100 + 4 + 10 = 114 bytes.
			while (length < 0 || request.Length < length) {
				string head = Encoding.Latin1.GetString(request.ToArray());
				int end = head.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (end >= 0 && length < 0) {
					int at = head.IndexOf("Content-Length: ", StringComparison.OrdinalIgnoreCase);
					length = end + 4 + (at < 0 ? 0 : int.Parse(head.Substring(at + 16, head.IndexOf("\r\n", at, StringComparison.Ordinal) - at - 16)));
					// Rechecks the loop with the new length before reading again, so a request
					// already fully received is not left waiting in Read.
					continue;
				}
				int read = stream.Read(buffer, 0, buffer.Length);
				if (read <= 0) {
					break;
				}
				request.Write(buffer, 0, read);
			}
			string text = Encoding.Latin1.GetString(request.ToArray());
			// A proxied request line carries an absolute URI, so Uri can parse it; AbsolutePath
			// drops the host and query.
			string path = new Uri(text.Substring(0, text.IndexOf("\r\n", StringComparison.Ordinal)).Split(' ')[1]).AbsolutePath;
			requests.Enqueue(text);
			string page;
			bool found = pages.TryGetValue(path, out page);
			byte[] body = Encoding.Latin1.GetBytes(page ?? "");
			stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
			// The path is queued only after the reply is written.
			asked.Enqueue(path);
		}
	}

	public void Dispose() {
		HttpClient.DefaultProxy = proxy;
		listener.Stop();
	}
}
