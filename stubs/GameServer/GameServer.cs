// Stand-in for the game server (the real one is not rebuilt). It listens on 127.0.0.1, reads each request with the
// project's own protocol classes (found by id), and answers from a script: a JSON object that maps a request class
// name to the responses to send back, each {"rs_name": {"field": value, ...}}. A request the script does not name gets
// no answer and is logged. It also answers HTTP as the proxy that HTTP_PROXY names: the patch info and the patch file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServerStandIn
{
	public class GameServer
	{
		public const int DefaultPort = 17000;
		public const int DefaultHttpPort = 17080;
		public const string PatchFileName = "gamedatapatch.zip";

		readonly JsonElement script;
		readonly string dataFolder;
		readonly TextWriter log;
		readonly Dictionary<short, Type> requestTypes = new Dictionary<short, Type>();
		readonly Dictionary<string, Type> protocolTypes = new Dictionary<string, Type>();
		TcpListener listener, httpListener;
		readonly List<TcpClient> clients = new List<TcpClient>();
		byte[] patch;
		volatile bool running;

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
		public int HttpPort { get { return ((IPEndPoint)httpListener.LocalEndpoint).Port; } }
		public List<string> Received = new List<string>();
		public List<XProtocol> Requests = new List<XProtocol>();	// the same requests as read, with their fields (under Received's lock)

		public GameServer(string scriptJson, string dataFolder, TextWriter log)
		{
			script = JsonDocument.Parse(scriptJson).RootElement;
			this.dataFolder = dataFolder;
			this.log = log ?? TextWriter.Null;
			foreach (Type t in typeof(XProtocol).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(XProtocol)) && !t.IsAbstract))
			{
				protocolTypes[t.Name] = t;
				requestTypes[((XProtocol)Activator.CreateInstance(t)).ProtocolID] = t;
			}
		}

		// The data files in src/ that the patch is built from (src/Assets/[Main]), found from the working folder upwards.
		public static string FindDataFolder()
		{
			for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "src", "Assets", "[Main]");
				if (Directory.Exists(path))
					return path;
			}
			return Path.Combine(AppContext.BaseDirectory, "Assets", "[Main]");
		}

		public void Start(int port, int httpPort)
		{
			running = true;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			httpListener = new TcpListener(IPAddress.Loopback, httpPort);
			httpListener.Start();
			new Thread(AcceptLoop) { IsBackground = true }.Start();
			new Thread(HttpLoop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
			httpListener.Stop();
			lock (clients)
				foreach (var c in clients)
					c.Close();
		}

		void Log(string line)
		{
			lock (log)
				log.WriteLine("[server] " + line);
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				lock (clients)
					clients.Add(client);
				Log("client connected");
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			var reader = new BinaryReader(stream);
			try
			{
				while (running)
				{
					byte[] frame = reader.ReadBytes(reader.ReadInt32());
					short id = BitConverter.ToInt16(frame, 0);
					Type type;
					if (!requestTypes.TryGetValue(id, out type))
					{
						Log("unknown request id " + id);
						continue;
					}
					var request = (XProtocol)Activator.CreateInstance(type);
					request.ProcessPacket(new MDPacket(frame));
					lock (Received)
					{
						Received.Add(type.Name);
						Requests.Add(request);
					}
					JsonElement answers;
					if (!script.TryGetProperty(type.Name, out answers))
					{
						Log("<- " + type.Name + " (no answer in the script)");
						continue;
					}
					Log("<- " + type.Name);
					foreach (JsonElement answer in answers.EnumerateArray())
						foreach (JsonProperty response in answer.EnumerateObject())
						{
							byte[] bytes = Encode(response.Name, response.Value);
							lock (stream)
							{
								stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
								stream.Write(bytes, 0, bytes.Length);
							}
							Log("-> " + response.Name);
						}
				}
			}
			catch (Exception e)
			{
				if (running && !(e is EndOfStreamException) && !(e is IOException))
					Log("connection error: " + e.Message);
			}
			Log("client disconnected");
			client.Close();
		}

		// A response class filled with the script's field values, written with its own Sync.
		public byte[] Encode(string name, JsonElement fields)
		{
			var response = (XProtocol)Activator.CreateInstance(protocolTypes[name]);
			foreach (JsonProperty f in fields.EnumerateObject())
			{
				FieldInfo field = response.GetType().GetField(f.Name);
				field.SetValue(response, Convert(f.Value, field.FieldType));
			}
			var packet = new MDPacket();
			response.ProcessPacket(packet);
			return packet.GetBuffer().Take(packet.Size).ToArray();
		}

		static object Convert(JsonElement value, Type type)
		{
			if (type == typeof(string))
				return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in value.EnumerateArray())
					list.Add(Convert(item, type.GetGenericArguments()[0]));
				return list;
			}
			if (type == typeof(UnityEngine.Vector3))
				return new UnityEngine.Vector3(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle());
			return System.Convert.ChangeType(value.GetDouble(), type);
		}

		// HTTP, as the proxy: the patch info (a JSON with the patch's crc, server and file name) and the patch file.
		void HttpLoop()
		{
			while (running)
			{
				TcpClient client;
				try { client = httpListener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				new Thread(() => ServeHttp(client)) { IsBackground = true }.Start();
			}
		}

		void ServeHttp(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string[] parts = requestLine.Split(' ');
				var url = new Uri(parts.Length > 1 ? parts[1] : "/", UriKind.RelativeOrAbsolute);
				string path = url.IsAbsoluteUri ? url.AbsolutePath : url.OriginalString;
				byte[] body;
				string status = "200 OK", contentType = "application/octet-stream";
				if (path.EndsWith(".php"))
				{
					string server = url.IsAbsoluteUri ? url.GetLeftPart(UriPartial.Authority) + "/patch" : "/patch";
					body = Encoding.UTF8.GetBytes(string.Format("{{\"crc\":\"{0}\",\"server\":\"{1}\",\"filename\":\"{2}\"}}", PatchCrc(), server, PatchFileName));
					contentType = "application/json";
				}
				else if (path.EndsWith("/" + PatchFileName))
					body = Patch();
				else
				{
					status = "404 Not Found";
					body = new byte[0];
				}
				Log("http " + requestLine + " -> " + status);
				byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n", status, contentType, body.Length));
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}

		// The patch: a zip holding "gamedatapatch", a bundle in the engine stand-in's format (a zip of TextAssets):
		// BPConfig, the language tables, the Table files and the mission stages.
		public byte[] Patch()
		{
			lock (this)
			{
				if (patch != null)
					return patch;
				var bundle = new MemoryStream();
				var files = new List<string>();
				using (var zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
				{
					if (File.Exists(Path.Combine(dataFolder, "BPConfig.txt")))
						files.Add(Path.Combine(dataFolder, "BPConfig.txt"));
					if (Directory.Exists(Path.Combine(dataFolder, "Table")))
						files.AddRange(Directory.GetFiles(Path.Combine(dataFolder, "Table")).OrderBy(f => f, StringComparer.Ordinal));
					// the mission stages, from the game's Resources (src/Resources/Missions beside src/Assets)
					string missions = Path.Combine(dataFolder, "..", "..", "Resources", "Missions");
					if (Directory.Exists(missions))
						files.AddRange(Directory.GetFiles(missions).OrderBy(f => f, StringComparer.Ordinal));
					foreach (string file in files)
					{
						ZipArchiveEntry entry = zip.CreateEntry(Path.GetFileNameWithoutExtension(file));
						entry.LastWriteTime = File.GetLastWriteTime(file);	// the same files give the same patch (and crc)
						using (Stream s = entry.Open())
						{
							byte[] data = File.ReadAllBytes(file);
							s.Write(data, 0, data.Length);
						}
					}
				}
				var outer = new MemoryStream();
				using (var zip = new ZipArchive(outer, ZipArchiveMode.Create, true))
				{
					ZipArchiveEntry entry = zip.CreateEntry("gamedatapatch");
					entry.LastWriteTime = files.Count == 0 ? new DateTime(2000, 1, 1) : files.Max(f => File.GetLastWriteTime(f));
					using (Stream s = entry.Open())
						s.Write(bundle.ToArray(), 0, (int)bundle.Length);
				}
				patch = outer.ToArray();
				return patch;
			}
		}

		// The CRC the client computes over the patch file (CRC-32, polynomial 0x04C11DB7, MSB first, no reflection).
		public uint PatchCrc()
		{
			uint crc = 0;
			foreach (byte b in Patch())
			{
				crc ^= (uint)b << 24;
				for (int k = 0; k < 8; k++)
					crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
			}
			return crc;
		}
	}
}
