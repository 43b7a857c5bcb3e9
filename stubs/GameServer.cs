// Stand-in for the game's web server: remote settings, more-games images, the bad-words list
// (fetched through http_proxy) and the register / score / leaderboard API, kept in memory.
// HttpListener answers proxy-form requests ("GET http://host/path") on a loopback prefix with
// its own 404, so this is a tiny HTTP/1.1 server on a loopback-only TcpListener instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer : IDisposable
{
	public string BaseUrl;

	class Player
	{
		public string key, dId, name;
		public Dictionary<int, long> best = new Dictionary<int, long>();
	}

	readonly TcpListener listener;
	readonly Dictionary<string, Player> players = new Dictionary<string, Player>(); // by dId
	readonly Dictionary<string, Player> uids = new Dictionary<string, Player>();
	int nextId = 1;

	public GameServer(int port)
	{
		BaseUrl = "http://127.0.0.1:" + port;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public static int PortSetting()
	{
		int port;
		return int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port) ? port : 8642;
	}

	public void Dispose()
	{
		listener.Stop();
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start(); // not the pool: callers may block it
			}
		}
		catch (Exception)
		{
			// Dispose stopped the listener.
		}
	}

	// One request per connection: request line, headers, then a Content-Length body.
	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				client.ReceiveTimeout = 10000;
				NetworkStream stream = client.GetStream();
				string[] request = ReadLine(stream).Split(' ');
				if (request.Length < 2)
					return;
				int length = 0;
				for (string h = ReadLine(stream); h.Length > 0; h = ReadLine(stream))
				{
					if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(h.Substring(15));
				}
				byte[] body = new byte[length];
				stream.ReadExactly(body);
				// A proxy-form target is absolute and overrides the base; either way keep just the path.
				string path = new Uri(new Uri(BaseUrl), request[1]).AbsolutePath, type = "application/json";
				Console.WriteLine("server: " + request[0] + " " + path);
				byte[] reply = Route(request[0], path, body, ref type);
				string head = reply == null ? "404 Not Found" : "200 OK";
				reply = reply ?? new byte[0];
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Type: " + type
					+ "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n"));
				stream.Write(reply);
			}
			catch (Exception e)
			{
				Console.WriteLine("server: error " + e.Message);
			}
		}
	}

	static string ReadLine(Stream s)
	{
		StringBuilder line = new StringBuilder();
		for (int c = s.ReadByte(); c >= 0 && c != '\n'; c = s.ReadByte())
			line.Append((char)c);
		return line.ToString().TrimEnd('\r');
	}

	static byte[] Data(string file)
	{
		return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", file));
	}

	// Returns the reply body, or null for 404.
	byte[] Route(string method, string path, byte[] body, ref string type)
	{
		if (method == "GET" && path == "/remote_data.json")
			return Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(Data("remote.json")).Replace("{server}", BaseUrl));
		if (method == "GET" && path == "/0mobile/badwords/bn.json")
			return Data("badwords.json");
		if (method == "GET" && path.StartsWith("/images/") && path.EndsWith(".png"))
		{
			type = "image/png";
			return Data("blank.png");
		}
		if (method != "POST" || (path != "/register" && path != "/update_score" && path != "/leaderboard"))
			return null;
		JsonElement json = default(JsonElement);
		try
		{
			json = JsonDocument.Parse(body).RootElement;
		}
		catch (JsonException)
		{
			// stays Undefined, so every field reads as missing
		}
		lock (players)
		{
			object result = path == "/register" ? Register(json) : path == "/update_score" ? Score(json) : Board(json);
			return JsonSerializer.SerializeToUtf8Bytes(result ?? new { result = false });
		}
	}

	// A field as a string (numbers keep their JSON text), or null when missing.
	static string Field(JsonElement json, string name)
	{
		JsonElement value;
		if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty(name, out value) || value.ValueKind == JsonValueKind.Null)
			return null;
		return value.ToString();
	}

	object Register(JsonElement json)
	{
		string uid = Field(json, "uid"), name = Field(json, "pName");
		Player p;
		if (string.IsNullOrEmpty(uid))
		{
			if (!players.TryGetValue(Field(json, "dId") ?? "", out p))
				return null;
		}
		else if (!uids.TryGetValue(uid, out p))
		{
			p = new Player { key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(), dId = (nextId++).ToString() };
			players[p.dId] = uids[uid] = p;
		}
		p.name = name ?? p.name ?? "";
		return new { result = true, data = new { key = p.key, dId = p.dId, name = p.name } };
	}

	object Score(JsonElement json)
	{
		Player p;
		string score = Field(json, "score") ?? "", name = Field(json, "pName");
		long value;
		int level;
		if (!players.TryGetValue(Field(json, "dId") ?? "", out p) || !int.TryParse(Field(json, "level"), out level)
			|| !long.TryParse(score, out value) || Field(json, "hash") != Convert.ToHexString(
				SHA1.HashData(Encoding.ASCII.GetBytes(score + p.key))).ToLowerInvariant())
			return null;
		p.best[level] = p.best.ContainsKey(level) ? Math.Max(p.best[level], value) : value;
		p.name = string.IsNullOrEmpty(name) ? p.name : name;
		return new { result = true };
	}

	object Board(JsonElement json)
	{
		int level;
		if (!int.TryParse(Field(json, "level"), out level))
			return null;
		return new { result = true, data = players.Values.Where(p => p.best.ContainsKey(level))
			.OrderByDescending(p => p.best[level]).Select(p => new { name = p.name, score = p.best[level] }) };
	}
}
