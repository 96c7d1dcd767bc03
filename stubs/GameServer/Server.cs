// Stand-in for the game's server: answers each posted form with a reply file from its data folder; no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>One logged request: its path and its form fields in the posted order (values URL-decoded).</summary>
	public sealed class Posted
	{
		public string Method { get; }
		public string Path { get; }
		public IReadOnlyList<KeyValuePair<string, string>> Fields { get; }

		public Posted(string method, string path, IReadOnlyList<KeyValuePair<string, string>> fields)
		{
			Method = method; Path = path; Fields = fields;
		}

		/// <summary>Value of the first field with this name, or null.</summary>
		public string Get(string name)
		{
			foreach (var f in Fields) if (f.Key == name) return f.Value;
			return null;
		}

		public override string ToString()
		{
			var sb = new StringBuilder(Method).Append(' ').Append(Path);
			for (int i = 0; i < Fields.Count; i++)
				sb.Append(i == 0 ? ' ' : '&').Append(Fields[i].Key).Append('=').Append(Fields[i].Value.Replace("\r", "\\r").Replace("\n", "\\n"));
			return sb.ToString();
		}
	}

	/// <summary>HTTP server on 127.0.0.1 answering every form with a reply file picked by the form's key fields.</summary>
	public sealed class Server
	{
		static readonly string[] KeyFields = { "do", "cmd", "type", "request" };
		static readonly Encoding Utf8 = new UTF8Encoding(false);

		readonly string dataFolder;
		readonly object gate = new object();
		readonly List<Posted> posted = new List<Posted>();
		readonly Dictionary<string, int> answered = new Dictionary<string, int>();
		HttpListener listener;
		Thread loop;

		/// <summary>Write each log line to stdout (default true).</summary>
		public bool Echo { get; set; } = true;
		public string DataFolder => dataFolder;
		public int Port { get; private set; }

		public Server(string dataFolder)
		{
			this.dataFolder = System.IO.Path.GetFullPath(dataFolder);
			if (!Directory.Exists(this.dataFolder)) throw new DirectoryNotFoundException("data folder not found: " + this.dataFolder);
		}

		/// <summary>Snapshot of every request logged so far, in arrival order.</summary>
		public IReadOnlyList<Posted> Posted { get { lock (gate) return posted.ToArray(); } }

		/// <summary>Binds http://127.0.0.1:port/ (port 0 = a free port), starts answering and returns the port.</summary>
		public int Start(int port)
		{
			if (listener != null) throw new InvalidOperationException("already started");
			for (int attempt = 0; ; attempt++)
			{
				int p = port != 0 ? port : FreePort();
				var l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + p + "/");
				l.Prefixes.Add("http://localhost:" + p + "/");
				try { l.Start(); }
				catch (HttpListenerException) when (port == 0 && attempt < 10) { l.Close(); continue; }
				listener = l; Port = p;
				break;
			}
			loop = new Thread(Run) { IsBackground = true, Name = "GameServer" };
			loop.Start();
			return Port;
		}

		public void Stop()
		{
			var l = listener;
			if (l == null) return;
			listener = null;
			try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
			if (loop != null && loop != Thread.CurrentThread) loop.Join(2000);
			loop = null;
		}

		static int FreePort()
		{
			var t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int p = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return p;
		}

		// One request at a time, so the log order is the arrival order.
		void Run()
		{
			var l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { break; }
				try { Handle(ctx); }
				catch (ObjectDisposedException) { } // the listener already answered (e.g. 411 for a POST without length)
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
					try { Send(ctx.Response, 500, "text/plain; charset=utf-8", Utf8.GetBytes(e.Message)); } catch { }
				}
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			var req = ctx.Request;
			string form;
			if (req.HttpMethod == "GET")
			{
				string raw = req.RawUrl ?? "";
				int q = raw.IndexOf('?');
				form = q < 0 ? "" : raw.Substring(q + 1);
			}
			else
				using (var r = new StreamReader(req.InputStream, Utf8)) form = r.ReadToEnd();
			var fields = ParseForm(form);
			var entry = new Posted(req.HttpMethod, req.Url.AbsolutePath, fields);
			string line = entry.ToString();
			lock (gate) posted.Add(entry);
			if (Echo) Console.WriteLine(line);

			var candidates = Candidates(fields);
			string file = Pick(candidates);
			if (file == null)
				Send(ctx.Response, 404, "text/plain; charset=utf-8", Utf8.GetBytes("no reply file for: " + string.Join(", ", candidates) + "\n"));
			else
				Send(ctx.Response, 200, "application/json; charset=utf-8", File.ReadAllBytes(file));
		}

		static void Send(HttpListenerResponse res, int status, string type, byte[] body)
		{
			res.StatusCode = status;
			res.ContentType = type;
			res.ContentLength64 = body.Length;
			res.OutputStream.Write(body, 0, body.Length);
			res.Close();
		}

		/// <summary>Parses an application/x-www-form-urlencoded string, keeping the field order.</summary>
		public static List<KeyValuePair<string, string>> ParseForm(string form)
		{
			var list = new List<KeyValuePair<string, string>>();
			foreach (var pair in (form ?? "").Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
				list.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(k), WebUtility.UrlDecode(v)));
			}
			return list;
		}

		/// <summary>Reply file name candidates for a form, most specific first (without ".json").</summary>
		public static List<string> Candidates(IReadOnlyList<KeyValuePair<string, string>> fields)
		{
			var parts = new List<string>();
			foreach (var key in KeyFields)
				foreach (var f in fields)
					if (f.Key == key) { parts.Add(key + "=" + Clean(f.Value)); break; }
			var list = new List<string>();
			for (int n = parts.Count; n > 0; n--) list.Add(string.Join("&", parts.GetRange(0, n)));
			if (list.Count == 0) list.Add("default");
			return list;
		}

		static string Clean(string value)
		{
			var sb = new StringBuilder(value.Length);
			foreach (char c in value)
				sb.Append((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '_' || c == '.' || c == ':' || c == '-' ? c : '_');
			return sb.ToString();
		}

		// First candidate with "<c>#<N>.json" (N = times c was answered + 1) or "<c>.json"; counts the answer.
		string Pick(List<string> candidates)
		{
			lock (gate)
				foreach (var c in candidates)
				{
					answered.TryGetValue(c, out int done);
					string file = System.IO.Path.Combine(dataFolder, c + "#" + (done + 1) + ".json");
					if (!File.Exists(file)) file = System.IO.Path.Combine(dataFolder, c + ".json");
					if (!File.Exists(file)) continue;
					answered[c] = done + 1;
					return file;
				}
			return null;
		}
	}
}
