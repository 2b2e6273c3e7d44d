// Stand-in for the app's web server: a replacement of the /workdacar/ endpoints and the mail endpoints,
// on 127.0.0.1 only. The app reaches it through http_proxy, so requests come in proxy form
// ("GET http://host/path?query HTTP/1.1"). The work of each endpoint is in ServerStore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class WorkServer
{
	TcpListener listener;
	Thread thread;
	volatile bool running;
	public ServerStore store;

	/// Starts listening on 127.0.0.1:port (0 = a free port) with the data file in dataFolder; returns the port.
	public int Start(int port, string dataFolder)
	{
		store = new ServerStore(dataFolder);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		running = true;
		thread = new Thread(Loop) { IsBackground = true, Name = "WorkServer" };
		thread.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public void Stop()
	{
		running = false;
		try { listener.Stop(); } catch (Exception) { }
		thread?.Join(2000);
	}

	void Loop()
	{
		while (running) {
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { break; }
			ThreadPool.QueueUserWorkItem(_ => Handle(client));
		}
	}

	void Handle(TcpClient client)
	{
		using (client) {
			try {
				client.ReceiveTimeout = 10000;
				NetworkStream ns = client.GetStream();
				string head = ReadHead(ns);
				if (head == null) return;
				string[] lines = head.Split("\r\n");
				string[] first = lines[0].Split(' ');
				if (first.Length < 2) return;
				var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (int i = 1; i < lines.Length; i++) {
					int c = lines[i].IndexOf(':');
					if (c > 0) headers[lines[i].Substring(0, c).Trim()] = lines[i].Substring(c + 1).Trim();
				}
				byte[] body = new byte[0];
				if (headers.TryGetValue("Content-Length", out string cl) && int.TryParse(cl, out int len) && len > 0) {
					body = new byte[len];
					int got = 0;
					while (got < len) {
						int n = ns.Read(body, got, len - got);
						if (n <= 0) break;
						got += n;
					}
				}
				string target = first[1];
				if (target.StartsWith("http://") || target.StartsWith("https://")) {
					int p = target.IndexOf('/', target.IndexOf("//") + 2);
					target = p < 0 ? "/" : target.Substring(p);
				}
				string path = target, query = "";
				int q = target.IndexOf('?');
				if (q >= 0) { path = target.Substring(0, q); query = target.Substring(q + 1); }
				Dictionary<string, string> form = null;
				byte[] file = null;
				if (body.Length > 0) form = ParseForm(body, headers.TryGetValue("Content-Type", out string ct) ? ct : "", out file);
				string reply = store.Answer(first[0], Uri.UnescapeDataString(path), query, form, file);
				byte[] data = Encoding.UTF8.GetBytes(reply);
				string resp = "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length +
					"\r\nConnection: close\r\n\r\n";
				ns.Write(Encoding.ASCII.GetBytes(resp));
				ns.Write(data);
				ns.Flush();
			}
			catch (Exception e) {
				Console.Error.WriteLine("request failed: " + e.Message);
			}
		}
	}

	static string ReadHead(NetworkStream ns)
	{
		var buf = new List<byte>();
		int b;
		while ((b = ns.ReadByte()) >= 0) {
			buf.Add((byte)b);
			int n = buf.Count;
			if (n >= 4 && buf[n - 4] == 13 && buf[n - 3] == 10 && buf[n - 2] == 13 && buf[n - 1] == 10)
				return Encoding.UTF8.GetString(buf.ToArray(), 0, n - 4);
			if (n > 65536) return null;
		}
		return null;
	}

	/// A WWWForm post: url-encoded fields, or multipart with an optional binary part (kept in file).
	static Dictionary<string, string> ParseForm(byte[] body, string contentType, out byte[] file)
	{
		file = null;
		var form = new Dictionary<string, string>();
		int bpos = contentType.IndexOf("boundary=");
		if (bpos < 0) {
			foreach (string pair in Encoding.UTF8.GetString(body).Split('&')) {
				int e = pair.IndexOf('=');
				if (e > 0) form[WebUtility.UrlDecode(pair.Substring(0, e))] = WebUtility.UrlDecode(pair.Substring(e + 1));
			}
			return form;
		}
		string boundary = "--" + contentType.Substring(bpos + 9).Trim('"');
		string text = Encoding.Latin1.GetString(body);
		foreach (string part in text.Split(boundary)) {
			int sep = part.IndexOf("\r\n\r\n");
			if (sep < 0) continue;
			string ph = part.Substring(0, sep);
			string value = part.Substring(sep + 4);
			if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
			int np = ph.IndexOf("; name=");
			if (np < 0) continue;
			string name = ph.Substring(np + 7).Split(';', '\r', '\n')[0].Trim().Trim('"');
			if (ph.Contains("filename")) file = Encoding.Latin1.GetBytes(value);
			else form[name] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(value));
		}
		return form;
	}
}
