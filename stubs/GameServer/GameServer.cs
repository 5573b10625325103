// Stand-in for the game's web server: a small HTTP server on 127.0.0.1 (port from the argument).
// The game reaches it unchanged with http_proxy=http://127.0.0.1:PORT, so requests arrive with the
// server's full URL. It answers the ship list held in spaceshiplist.json, issues keys for game
// results, checks them and counts news reads; it logs each request.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
	readonly TcpListener listener;
	readonly string shipList = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "spaceshiplist.json"));
	readonly HashSet<string> keys = new HashSet<string>();
	readonly Dictionary<string, int> newsReads = new Dictionary<string, int>();

	public readonly ConcurrentQueue<string> log = new ConcurrentQueue<string>();

	public GameServer(int port) { listener = new TcpListener(IPAddress.Loopback, port); }

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Start()
	{
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(client));
			}
		});
	}

	public void Stop() { listener.Stop(); }

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (requestLine.Length < 2)
				return;
			Uri url = new Uri(new Uri("http://game-server/"), requestLine[1]);
			string page = url.AbsolutePath.TrimStart('/');
			string body;
			lock (keys)
				body = Answer(page, HttpUtility.ParseQueryString(url.Query));
			string entry = requestLine[0] + " " + page + url.Query + " -> " + (body == null ? "404" : body.Length > 40 ? body.Length + " bytes" : body);
			log.Enqueue(entry);
			Console.WriteLine("[GameServer] " + entry);
			byte[] content = Encoding.UTF8.GetBytes(body ?? "not found");
			byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
				+ "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(content, 0, content.Length);
		}
	}

	string Answer(string page, NameValueCollection query)
	{
		switch (page)
		{
			case "spaceshiplist.php":
				return shipList;
			case "getnewkey.php":
				string key = Guid.NewGuid().ToString("N").Substring(0, 12);
				keys.Add(key);
				return key;
			case "gameresult.php":
				return keys.Remove(query["key"] ?? string.Empty) ? "1" : "0";
			case "updatecount.php":
				string id = query["id"] ?? string.Empty;
				int reads;
				newsReads.TryGetValue(id, out reads);
				newsReads[id] = reads + 1;
				return (reads + 1).ToString();
			default:
				return null;
		}
	}

	static void Main(string[] args)
	{
		GameServer server = new GameServer(int.Parse(args[0]));
		server.Start();
		Console.WriteLine("[GameServer] listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
