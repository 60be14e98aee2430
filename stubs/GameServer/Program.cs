// Stand-in for the hosts the game calls over http: the game's PHP server, the update server, the connectivity check
// page and Facebook's picture service (GameServer.cs answers them). The game reaches it as its http_proxy, so each
// request line names the host it was meant for. It listens on 127.0.0.1 only, never forwards a request, keeps its
// state in memory while it runs and logs each request and its answer to standard output.
//   dotnet GameServer.dll [PORT] [--stdin]
// PORT 0 (the default) takes a free port; the first line printed names the port. With --stdin it ends when its
// standard input closes (the tests' shared server ends with the test run).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Program
{
	static readonly GameServer server = new GameServer();

	public static int Main(string[] args)
	{
		int port = args.Where(a => a != "--stdin").Select(int.Parse).FirstOrDefault();
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("GameServer listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		if (args.Contains("--stdin"))
			new Thread(() => { Console.In.ReadToEnd(); Environment.Exit(0); }) { IsBackground = true }.Start();
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			ThreadPool.QueueUserWorkItem(_ => Serve(client));
		}
	}

	static void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				Request request = Request.Read(stream);
				if (request == null)
					return;
				Reply reply;
				lock (server)
					reply = server.Answer(request);
				Console.WriteLine(request + " -> " + reply);
				reply.Write(stream);
			}
			catch (IOException)
			{
			}
		}
	}
}

/// <summary>One HTTP request: host and path from the absolute URI a proxy is sent, its form fields and files.</summary>
public class Request
{
	public string Method, Host, Path;
	public Dictionary<string, string> Form = new Dictionary<string, string>();
	public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

	public string this[string field] { get { string v; return Form.TryGetValue(field, out v) ? v : string.Empty; } }

	public static Request Read(Stream s)
	{
		string[] first = (ReadLine(s) ?? string.Empty).Split(' ');
		if (first.Length < 2)
			return null;
		Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		for (string line = ReadLine(s); !string.IsNullOrEmpty(line); line = ReadLine(s))
		{
			int colon = line.IndexOf(':');
			if (colon > 0)
				headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
		}
		string length, type;
		byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
		for (int read = 0; read < body.Length; )
		{
			int n = s.Read(body, read, body.Length - read);
			if (n == 0)
				throw new IOException("request cut short");
			read += n;
		}
		Uri uri = first[1].StartsWith("http://") ? new Uri(first[1]) : new Uri("http://" + headers["Host"] + first[1]);
		Request r = new Request { Method = first[0], Host = uri.Host, Path = uri.AbsolutePath };
		headers.TryGetValue("Content-Type", out type);
		if (type != null && type.StartsWith("multipart/form-data"))
			r.ReadMultipart(body, type.Substring(type.IndexOf("boundary=") + 9).Trim('"'));
		else
			r.ReadFields(uri.Query.TrimStart('?') + "&" + Encoding.UTF8.GetString(body));
		return r;
	}

	static string ReadLine(Stream s)
	{
		StringBuilder b = new StringBuilder();
		for (int c = s.ReadByte(); c != '\n'; c = s.ReadByte())
		{
			if (c < 0)
				return b.Length == 0 ? null : b.ToString();
			if (c != '\r')
				b.Append((char)c);
		}
		return b.ToString();
	}

	void ReadFields(string encoded)
	{
		foreach (string pair in encoded.Split('&'))
		{
			string[] kv = pair.Split(new[] { '=' }, 2);
			if (kv[0].Length > 0)
				Form[Unescape(kv[0])] = kv.Length > 1 ? Unescape(kv[1]) : string.Empty;
		}
	}

	static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

	// Each part: headers naming the field (and a file name), a blank line, then the value.
	void ReadMultipart(byte[] body, string boundary)
	{
		string text = Encoding.Latin1.GetString(body);
		foreach (string part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
		{
			int split = part.IndexOf("\r\n\r\n");
			if (split < 0)
				continue;
			string head = part.Substring(0, split);
			int at = head.IndexOf("name=");
			if (at < 0)
				continue;
			string name = head.Substring(at + 5).Split(';', '\r')[0].Trim('"');
			byte[] value = Encoding.Latin1.GetBytes(part.Substring(split + 4, part.Length - split - 4 - (part.EndsWith("\r\n") ? 2 : 0)));
			if (head.Contains("filename="))
				Files[name] = value;
			else
				Form[name] = Encoding.UTF8.GetString(value);
		}
	}

	public override string ToString()
	{
		IEnumerable<string> fields = Form.Select(f => f.Key + "=" + f.Value).Concat(Files.Select(f => f.Key + "=[" + f.Value.Length + " bytes]"));
		return Method + " " + Host + Path + (Form.Count + Files.Count > 0 ? " " + string.Join(" ", fields) : string.Empty);
	}
}

/// <summary>An answer: status code, content type and body.</summary>
public class Reply
{
	public int Status = 200;
	public string Type;
	public byte[] Body;

	public Reply(int status, string type, string body) : this(status, type, Encoding.UTF8.GetBytes(body)) { }
	public Reply(int status, string type, byte[] body)
	{
		Status = status;
		Type = type;
		Body = body;
	}

	public void Write(Stream s)
	{
		string head = "HTTP/1.1 " + Status + (Status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + Type
			+ "\r\nContent-Length: " + Body.Length + "\r\nConnection: close\r\n\r\n";
		s.Write(Encoding.ASCII.GetBytes(head));
		s.Write(Body);
		s.Flush();
	}

	public override string ToString()
	{
		return Status + " " + (Type == "image/png" ? "[png " + Body.Length + " bytes]" : Encoding.UTF8.GetString(Body));
	}
}
