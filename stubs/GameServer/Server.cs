// Stand-in for the game's server: an HTTP server on 127.0.0.1 that answers the X.do POSTs of the client
// with JSON computed from the posted form and its in-memory state (seeded from one JSON file). Each
// request is logged. An unknown path answers an error code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		/// <summary>The code an unknown path answers.</summary>
		public const int UnknownApi = 404;

		readonly HttpListener m_listener = new HttpListener();
		readonly Thread m_thread;
		public readonly State State;
		public readonly int Port;
		/// <summary>One line a request: "X.do res_code".</summary>
		public readonly List<string> Log = new List<string>();
		public TextWriter Output = Console.Out;

		public Server(int port, string seedPath)
		{
			Port = port;
			State = State.Load(seedPath, "127.0.0.1:" + port);
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			m_thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
		}

		/// <summary>A free port on the loopback address.</summary>
		public static int FreePort()
		{
			var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Start()
		{
			m_listener.Start();
			m_thread.Start();
		}

		public void Dispose()
		{
			try { m_listener.Stop(); m_listener.Close(); } catch (ObjectDisposedException) { }
		}

		void Serve()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = m_listener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(ctx); }
				catch (Exception e) { Output.WriteLine("GameServer: " + e); }
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			string body;
			using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			var form = ParseForm(body);
			string api = ctx.Request.Url.AbsolutePath.TrimStart('/');
			if (api.StartsWith(Api.ContentsDir))
			{
				var file = Api.Contents(api.Substring(Api.ContentsDir.Length), State);
				lock (Log) Log.Add(api + " " + (file != null ? 200 : 404));
				Output.WriteLine("[server] " + api + " " + (file != null ? 200 : 404));
				ctx.Response.StatusCode = file != null ? 200 : 404;
				file = file ?? new byte[0];
				ctx.Response.ContentLength64 = file.Length;
				ctx.Response.OutputStream.Write(file, 0, file.Length);
				ctx.Response.Close();
				return;
			}

			Dictionary<string, object> reply;
			lock (State)
			{
				var session = State.SessionFor(ctx.Request.Cookies["sid"]?.Value);
				if (session.IsNew) ctx.Response.AppendCookie(new Cookie("sid", session.Id, "/"));
				var call = new Call(api, form, session, State);
				if (Api.Routes.TryGetValue(api, out var handler))
				{
					try { reply = handler(call); }
					catch (ApiError e) { reply = Api.Error(e.Code, e.Message); }
				}
				else reply = Api.Error(UnknownApi, "unknown api: " + api);
			}
			if (!reply.ContainsKey("res_code")) reply["res_code"] = 0;
			if (!reply.ContainsKey("error_msg")) reply["error_msg"] = string.Empty;

			string line = api + " " + reply["res_code"];
			lock (Log) Log.Add(line);
			Output.WriteLine("[server] " + line);

			var bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		static Dictionary<string, string> ParseForm(string body)
		{
			var form = new Dictionary<string, string>();
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string k = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
				string v = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				// A field sent more than once (a list) keeps its values joined with commas.
				form[k] = form.TryGetValue(k, out var old) ? old + "," + v : v;
			}
			return form;
		}
	}

	/// <summary>One request: its API name, form fields, the caller's session and the server's state.</summary>
	public sealed class Call
	{
		public readonly string Path;
		public readonly Dictionary<string, string> Form;
		public readonly Session Session;
		public readonly State State;

		public Call(string api, Dictionary<string, string> form, Session session, State state)
		{
			Path = api; Form = form; Session = session; State = state;
		}

		public string Str(string key) { return Form.TryGetValue(key, out var v) ? v : string.Empty; }
		public int Int(string key) { return int.TryParse(Str(key), out var i) ? i : 0; }
		public long Long(string key) { return long.TryParse(Str(key), out var i) ? i : 0; }

		/// <summary>The logged-in account; an error when the session has none.</summary>
		public Account Account
		{
			get { return Session.Account ?? throw new ApiError(GameServer.Api.ErrNotLoggedIn, "not logged in"); }
		}
	}

	public sealed class ApiError : Exception
	{
		public readonly int Code;
		public ApiError(int code, string message) : base(message) { Code = code; }
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !int.TryParse(args[0], out int port))
			{
				Console.Error.WriteLine("usage: GameServer PORT [SEED.json]");
				return 2;
			}
			string seed = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json");
			using (var server = new Server(port, seed))
			{
				server.Start();
				Console.WriteLine("GameServer on 127.0.0.1:" + port);
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
