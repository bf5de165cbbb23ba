// Stand-in for the outside servers the game names: the game backend, the campaign server and the Graph API, on http://127.0.0.1:<port>/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

/// <summary>
/// The engine sends every outside URL here with its path and query kept and the original host in X-Original-Host;
/// requests are routed by that host and by path. Everything is kept in memory; answers are computed from what is stored.
/// </summary>
public partial class StandInServer
{
	const string BackendHost = "api.challenges.example";
	const string CampaignHost = "api.adnetwork.example";
	const string GraphHost = "graph.facebook.com";

	HttpListener listener;
	Thread thread;

	public int Port { get; private set; }

	/// <summary>One request: path without the leading slash, the original host, and the query and form fields together.</summary>
	class Req
	{
		public string Path;
		public string Host;
		public string Method;
		public Dictionary<string, string> Args = new Dictionary<string, string>();

		public string Arg(string name)
		{
			string value;
			return Args.TryGetValue(name, out value) ? value : string.Empty;
		}

		public int Int(string name, int fallback)
		{
			int value;
			return int.TryParse(Arg(name), out value) ? value : fallback;
		}
	}

	class Reply
	{
		public int Status = 200;
		public string ContentType = "application/json";
		public byte[] Body;
	}

	public static StandInServer Start(int port = 0)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}

		StandInServer server = new StandInServer();
		server.Port = port;
		server.Seed();
		server.listener = new HttpListener();
		server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.listener.Start();
		server.thread = new Thread(server.Serve) { IsBackground = true, Name = "StandInServer" };
		server.thread.Start();
		return server;
	}

	public void Stop()
	{
		listener.Close();
	}

	public static void Main(string[] args)
	{
		StandInServer server = Start(args.Length > 0 ? int.Parse(args[0]) : 8765);
		Console.WriteLine("Stand-in server on http://127.0.0.1:" + server.Port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>
	/// Each start begins from the same seeded users, tokens and apps, and everything lives only in
	/// memory, so nothing posted outlasts the process.
	/// </summary>
	void Seed()
	{
		SeedGraph();
		SeedBackend();
		SeedCampaign();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}

			Reply reply;
			try
			{
				reply = Route(Read(context.Request));
			}
			catch (Exception e)
			{
				reply = Error(500, e.Message);
			}

			try
			{
				context.Response.StatusCode = reply.Status;
				context.Response.ContentType = reply.ContentType;
				context.Response.ContentLength64 = reply.Body.Length;
				context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
			}
		}
	}

	static Req Read(HttpListenerRequest request)
	{
		Req req = new Req();
		req.Method = request.HttpMethod;
		req.Path = Uri.UnescapeDataString(request.Url.AbsolutePath.TrimStart('/'));
		req.Host = (request.Headers["X-Original-Host"] ?? string.Empty).Split(':')[0].ToLowerInvariant();
		Add(req, HttpUtility.ParseQueryString(request.Url.Query));

		if (request.HasEntityBody && (request.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded"))
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				Add(req, HttpUtility.ParseQueryString(reader.ReadToEnd()));
		}

		string overrideMethod = request.Headers["X-HTTP-Method-Override"];
		if (overrideMethod != null)
			req.Method = overrideMethod;
		return req;
	}

	static void Add(Req req, NameValueCollection values)
	{
		foreach (string key in values.AllKeys)
		{
			if (key != null)
				req.Args[key] = values[key];
		}
	}

	Reply Route(Req req)
	{
		if (req.Host == GraphHost)
			return Graph(req);
		if (req.Host == CampaignHost)
			return Campaign(req) ?? Error(404, "no such path");
		if (req.Host == BackendHost)
			return Backend(req) ?? Error(404, "no such path");

		// No known host (a direct call): the backend and campaign paths are distinct, the rest is Graph.
		return Backend(req) ?? Campaign(req) ?? Graph(req);
	}

	#region Replies
	static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	static Reply Json(object value)
	{
		return new Reply { Body = JsonSerializer.SerializeToUtf8Bytes(value, JsonOptions) };
	}

	static Reply Text(string text, string contentType = "text/plain")
	{
		return new Reply { ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
	}

	static Reply Error(int status, string message)
	{
		Reply reply = Json(new Dictionary<string, object> { { "error", message } });
		reply.Status = status;
		return reply;
	}

	static string Now()
	{
		return Date(DateTime.UtcNow);
	}

	static string Date(DateTime utc)
	{
		return utc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
	}
	#endregion

	#region Picture
	/// <summary>A small PNG of one colour taken from the name, made in code.</summary>
	static Reply Png(string name)
	{
		// Every picture and icon is an 8 by 8 image of one colour hashed from its name, where the
		// real hosts serve the actual image.
		const int size = 8;
		int hash = 17;
		foreach (char c in name)
			hash = hash * 31 + c;
		byte[] rgb = { (byte)(hash >> 16), (byte)(hash >> 8), (byte)hash };

		MemoryStream raw = new MemoryStream();
		for (int y = 0; y < size; y++)
		{
			raw.WriteByte(0);
			for (int x = 0; x < size; x++)
				raw.Write(rgb, 0, 3);
		}
		MemoryStream packed = new MemoryStream();
		using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true))
			raw.WriteTo(z);

		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		Chunk(png, "IHDR", new byte[] { 0, 0, 0, size, 0, 0, 0, size, 8, 2, 0, 0, 0 });
		Chunk(png, "IDAT", packed.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return new Reply { ContentType = "image/png", Body = png.ToArray() };
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typeBytes = Encoding.ASCII.GetBytes(type);
		BigEndian(png, (uint)data.Length);
		png.Write(typeBytes, 0, 4);
		png.Write(data, 0, data.Length);

		uint crc = 0xFFFFFFFF;
		foreach (byte[] part in new[] { typeBytes, data })
		{
			foreach (byte b in part)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
		}
		BigEndian(png, crc ^ 0xFFFFFFFF);
	}

	static void BigEndian(Stream s, uint v)
	{
		s.WriteByte((byte)(v >> 24));
		s.WriteByte((byte)(v >> 16));
		s.WriteByte((byte)(v >> 8));
		s.WriteByte((byte)v);
	}
	#endregion
}
