// Stand-in for the game's server: answers each posted form with a reply file from its data folder; no game rules.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		// GameServer [--port 8080] [--data <folder>]
		public static int Main(string[] args)
		{
			int port = 8080;
			string data = null;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i], next = i + 1 < args.Length ? args[i + 1] : null;
				if ((a == "--port" || a == "-p") && next != null && int.TryParse(next, out port)) i++;
				else if ((a == "--data" || a == "-d") && next != null) { data = next; i++; }
				else
				{
					Console.Error.WriteLine("usage: GameServer [--port 8080] [--data <folder>]");
					return a == "--help" || a == "-h" ? 0 : 2;
				}
			}
			data = data ?? DefaultData();
			if (!Directory.Exists(data)) { Console.Error.WriteLine("data folder not found: " + Path.GetFullPath(data)); return 2; }

			var server = new Server(data);
			port = server.Start(port);
			Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
			Console.WriteLine("data folder " + server.DataFolder);
			Console.CancelKeyPress += (s, e) => { server.Stop(); };
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		// stubs/GameServer/data, found upward from the current directory or from the program's own folder.
		static string DefaultData()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					if (File.Exists(Path.Combine(d.FullName, "GameServer.csproj")) && Directory.Exists(Path.Combine(d.FullName, "data")))
						return Path.Combine(d.FullName, "data");
					string s = Path.Combine(d.FullName, "stubs", "GameServer", "data");
					if (Directory.Exists(s)) return s;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "data");
		}
	}
}
