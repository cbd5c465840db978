// Stand-in for the promotion server that the SDK's ServerConnector talks to: a small HTTP server
// on 127.0.0.1 that answers the seven API paths from a JSON file of games, and serves each game's
// images as blank PNG placeholders whose md5 it lists. Events are counted and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace PromotServer
{
	public class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly JsonObject data;
		readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
		public int Port { get; private set; }
		public string Address { get { return "http://127.0.0.1:" + Port; } }
		public int StartEvents, ShowEvents, ClickEvents;
		// Every resource id reported shown or clicked, in order.
		public readonly List<string> Shown = new List<string>(), Clicked = new List<string>();
		// While set, every API path answers 500 (a failed send).
		public volatile bool Failing;

		public Server(string gamesFile, int port)
		{
			data = JsonNode.Parse(File.ReadAllText(gamesFile)).AsObject();
			Port = port == 0 ? FreePort() : port;
			listener.Prefixes.Add(Address + "/");
			listener.Start();
			foreach (JsonNode game in data["games"].AsArray())
				foreach (JsonNode res in game["resources"].AsArray())
					images[(string)res["resource_id"]] = BlankPng((int)res["width"], (int)res["height"]);
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public static int FreePort()
		{
			var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch { return; }
				try { Answer(c); } catch (Exception e) { Console.WriteLine("[server] error: " + e.Message); c.Response.StatusCode = 500; }
				c.Response.Close();
			}
		}

		void Answer(HttpListenerContext c)
		{
			string path = c.Request.Url.AbsolutePath;
			byte[] png;
			if (path.StartsWith("/res/") && images.TryGetValue(Path.GetFileNameWithoutExtension(path), out png))
			{
				c.Response.ContentType = "image/png";
				c.Response.OutputStream.Write(png, 0, png.Length);
				return;
			}
			string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
			JsonObject request = string.IsNullOrEmpty(body) ? new JsonObject() : JsonNode.Parse(body).AsObject();
			JsonObject result = Handle(path, request);
			if (result == null || Failing)
			{
				c.Response.StatusCode = result == null ? 404 : 500;
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(result.ToJsonString());
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		JsonObject Handle(string path, JsonObject request)
		{
			JsonObject ok = new JsonObject { ["code"] = "0000", ["msg"] = "success" };
			switch (path)
			{
				case "/game/promote/enable":
					ok["enable_promote_other"] = (bool)data["enable_promote_other"] ? 1 : 0;
					ok["account_url"] = (string)data["account_url"];
					ok["game_url"] = (string)data["game_url"];
					return ok;
				case "/game/promote/active/list":
					List<string> types = Types(request);
					ok["inner_games"] = List(Games(true).Where(g => (bool?)g["inner"] == true), types);
					ok["ext_games"] = List(Games(true).Where(g => (bool?)g["inner"] != true), types);
					return ok;
				case "/game/promote/inactive/list":
					int page = int.Parse((string)request["page"] ?? "1"), size = (int)data["page_size"];
					ok["games"] = List(Games(false).Skip((page - 1) * size).Take(size), Types(request));
					return ok;
				case "/game/resource/list":
					JsonArray results = new JsonArray();
					foreach (JsonNode wanted in request["game_ids"].AsArray())
						foreach (JsonNode g in data["games"].AsArray().Where(g => (string)g["game_id"] == (string)wanted["game_id"]))
							results.Add(Game(g, wanted["resource_type"].AsArray().Select(t => (string)t).ToList()));
					ok["results"] = results;
					return ok;
				case "/statistic/game/start":
					Interlocked.Increment(ref StartEvents);
					Console.WriteLine("[server] start event from " + request["device_id"] + " for " + request["bundle"]);
					return ok;
				case "/statistic/resource/show":
				case "/statistic/resource/click":
					bool click = path.EndsWith("click");
					List<string> ids = request["info"].AsArray().SelectMany(i => i["resource_ids"].AsArray().Select(r => (string)r)).ToList();
					if (Failing) return ok;
					lock (Shown) (click ? Clicked : Shown).AddRange(ids);
					Interlocked.Increment(ref (click ? ref ClickEvents : ref ShowEvents));
					Console.WriteLine("[server] " + (click ? "click" : "show") + " event: " + string.Join(",", request["info"].AsArray().Select(i => (string)i["game_id"])) + " resources " + string.Join(",", ids));
					return ok;
			}
			return null;
		}

		IEnumerable<JsonNode> Games(bool promoted) { return data["games"].AsArray().Where(g => (bool?)g["promoted"] == promoted); }

		static List<string> Types(JsonObject request)
		{
			JsonArray a = request["resource_type"] as JsonArray;
			return a == null ? new List<string>() : a.Select(t => (string)t).ToList();
		}

		JsonArray List(IEnumerable<JsonNode> games, List<string> types)
		{
			JsonArray a = new JsonArray();
			foreach (JsonNode g in games) a.Add(Game(g, types));
			return a;
		}

		// A game as the SDK reads it: its resources of the requested types (all when none is named).
		JsonObject Game(JsonNode g, List<string> types)
		{
			JsonObject o = new JsonObject();
			foreach (string f in new[] { "game_id", "name", "price", "url", "install", "rating_count" }) o[f] = (string)g[f];
			o["rating_value"] = (double)g["rating_value"];
			o["interstitial"] = (bool?)g["interstitial"] == true ? 1 : 0;
			JsonArray res = new JsonArray();
			foreach (JsonNode r in g["resources"].AsArray())
			{
				if (types.Count > 0 && !types.Contains(r["resource_type"].ToString())) continue;
				string id = (string)r["resource_id"];
				res.Add(new JsonObject
				{
					["resource_id"] = id, ["resource_type"] = (int)r["resource_type"], ["name"] = g["name"] + " " + id,
					["size"] = images[id].Length.ToString(), ["md5"] = Convert.ToHexString(MD5.HashData(images[id])).ToLowerInvariant(),
					["url"] = Address + "/res/" + id + ".png",
				});
			}
			o["resources"] = res;
			return o;
		}

		// A white PNG of the given size: the placeholder for a game's art.
		static byte[] BlankPng(int width, int height)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int i = 1; i < row.Length; i++) row[i] = 255;
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, body.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(head, 4);
			s.Write(head);
			s.Write(body);
			byte[] crc = new byte[4];
			BigEndian(crc, 0, (int)Crc32(head.Skip(4).Concat(body)));
			s.Write(crc);
		}

		static uint Crc32(IEnumerable<byte> bytes)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		public void Dispose() { listener.Close(); }

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
			string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "games.json");
			using (Server s = new Server(file, port))
			{
				Console.WriteLine("Promotion server stand-in on " + s.Address + " (Ctrl+C to stop)");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
