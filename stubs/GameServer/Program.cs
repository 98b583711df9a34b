// Stand-in for the game server, run alone: dotnet run --project stubs/GameServer -- [script.json] [port] [httpPort]
using System;
using System.IO;

namespace GameServerStandIn
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string script = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "default-script.json");
			int port = args.Length > 1 ? int.Parse(args[1]) : GameServer.DefaultPort;
			int httpPort = args.Length > 2 ? int.Parse(args[2]) : GameServer.DefaultHttpPort;
			var server = new GameServer(File.ReadAllText(script), GameServer.FindDataFolder(), Console.Out);
			server.Start(port, httpPort);
			Console.WriteLine("game server stand-in on 127.0.0.1:{0}, patch http proxy on 127.0.0.1:{1}; Enter stops it", server.Port, server.HttpPort);
			Console.ReadLine();
			server.Stop();
		}
	}
}
