using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;

namespace Tests
{
	// One run of the program as the player starts it: the server stand-in serving the test's own
	// replies (a folder of tests/data and the test's own files) and the player reading its commands.
	public sealed class GameRun : IDisposable
	{
		public Server Server { get; }
		public string Port { get; }
		public string DataFolder { get; }
		public string Output { get; private set; }
		public string Errors { get; private set; }

		// The player's commands that sign in, enter the first server and pick the first hero: the lobby.
		public const string SignIn = "wait 5\ntap 01_Button_Login_01\ntap 01_Button_Play_01\nwait 2\n";
		public const string ToLobby = SignIn + "tap 03_Button_Enter_01\nwait 2\ntap 01_Button_HeroSelect\nwait 3\n";

		// The replies of tests/data/wayin, with these (file name, JSON text) pairs added or replaced.
		public GameRun(params string[] replies) : this("wayin", replies, 0) { }

		// The same, with the replies of another folder of tests/data laid over those of wayin.
		public static GameRun On(string folder, params string[] replies) { return new GameRun(folder, replies, 0); }

		GameRun(string folder, string[] replies, int unused)
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			string serverFolder = Path.Combine(DataFolder, "server");
			Directory.CreateDirectory(serverFolder);
			foreach (string f in new[] { "wayin", folder }.Distinct())
				foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data", f)))
					File.Copy(file, Path.Combine(serverFolder, Path.GetFileName(file)), true);
			for (int i = 0; i + 1 < replies.Length; i += 2)
				File.WriteAllText(Path.Combine(serverFolder, replies[i]), replies[i + 1]);
			Server = new Server(serverFolder) { Echo = false };
			Port = Server.Start(0).ToString();
		}

		// Runs the player with these commands; returns what it printed.
		public string Play(string commands, string startPage = null)
		{
			string player = typeof(Player.Program).Assembly.Location;
			var info = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			foreach (string a in new[] { player, "--url", "127.0.0.1:" + Port, "--data", Path.Combine(DataFolder, "player") }) info.ArgumentList.Add(a);
			if (startPage != null) { info.ArgumentList.Add("--start"); info.ArgumentList.Add(startPage); }
			using (Process p = Process.Start(info))
			{
				var err = p.StandardError.ReadToEndAsync();
				p.StandardInput.Write(commands.Replace("\r", ""));
				p.StandardInput.Close();
				Output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(120000)) p.Kill();
				Errors = err.Result;
			}
			Threw();
			return Output;
		}

		// Runs the player in this process instead (once a process: the game keeps its state in
		// statics), so that the test can make a stand-in's own call that only code in the process can make.
		public string PlayHere(string commands)
		{
			TextReader input = Console.In;
			TextWriter output = Console.Out, errors = Console.Error;
			var o = new StringWriter();
			var e = new StringWriter();
			Console.SetIn(new StringReader(commands.Replace("\r", "")));
			Console.SetOut(o);
			Console.SetError(e);
			try { Player.Program.Main(new[] { "--url", "127.0.0.1:" + Port, "--data", Path.Combine(DataFolder, "player") }); }
			finally
			{
				Console.SetIn(input);
				Console.SetOut(output);
				Console.SetError(errors);
			}
			Output = o.ToString();
			Errors = e.ToString();
			Threw();
			return Output;
		}

		// A run in which game code threw fails its test: the engine logs each exception (its type, then its trace).
		void Threw()
		{
			Match m = Regex.Match(Errors, @"^[\w.]+Exception: .*(\n\s+at .*)*", RegexOptions.Multiline);
			if (m.Success) throw new Xunit.Sdk.XunitException("the game threw: " + m.Value);
		}

		// The texts of one `show`: path = text, for the n-th show (0-based; -1 the last).
		public List<string> Shown(int n = -1)
		{
			var shows = new List<List<string>>();
			foreach (string line in Output.Split('\n').Select(l => l.TrimEnd('\r')))
			{
				if (line.Length == 0) continue;
				if (!line.Contains("/") && !line.StartsWith("!")) shows.Add(new List<string>());
				if (shows.Count > 0) shows[shows.Count - 1].Add(line);
			}
			return shows[n < 0 ? shows.Count + n : n];
		}

		public List<Posted> Posts(string doValue)
		{
			return Server.Posted.Where(p => p.Get("do") == doValue).ToList();
		}

		public void Dispose()
		{
			Server.Stop();
			try { Directory.Delete(DataFolder, true); } catch (IOException) { }
		}
	}
}
