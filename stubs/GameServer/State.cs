// Stand-in for the game's server: its in-memory state (accounts, sessions and the seeded game data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Account
	{
		public int UserId;
		public string Kcid;
		public string Password;
		public string Uuid;
		public string Name = string.Empty;
		public int WorldId;
		public int StartSeq;
		public int LoginCount;
		public int PushSettings = -1;
		/// <summary>Each area's data of this account (town, units, mail ...), made on first use.</summary>
		public readonly Dictionary<string, object> Parts = new Dictionary<string, object>();

		public T Part<T>(string name, Func<T> make)
		{
			if (!Parts.TryGetValue(name, out var p)) Parts[name] = p = make();
			return (T)p;
		}
	}

	public sealed class Session
	{
		public string Id;
		public bool IsNew;
		public Account Account;
	}

	public sealed class State
	{
		/// <summary>The seed file's content; handlers read their starting data from it.</summary>
		public readonly JsonObject Seed;
		/// <summary>This server's own address (host:port), which AUTH hands to the client.</summary>
		public readonly string Host;
		public readonly List<Account> Accounts = new List<Account>();
		readonly Dictionary<string, Session> m_sessions = new Dictionary<string, Session>();
		readonly Random m_random = new Random();

		State(JsonObject seed, string host) { Seed = seed; Host = host; }

		public static State Load(string path, string host)
		{
			var seed = (JsonObject)JsonNode.Parse(File.ReadAllText(path));
			var state = new State(seed, host);
			foreach (var a in seed["accounts"]?.AsArray() ?? new JsonArray())
				state.Accounts.Add(new Account
				{
					UserId = (int)a["user_id"], Kcid = (string)a["kc_id"], Password = (string)a["password"],
					Name = (string)a["name"] ?? string.Empty, WorldId = (int?)a["world_id"] ?? 0, StartSeq = (int?)a["start_seq"] ?? 0,
				});
			return state;
		}

		public Session SessionFor(string id)
		{
			if (id != null && m_sessions.TryGetValue(id, out var s)) { s.IsNew = false; return s; }
			s = new Session { Id = Guid.NewGuid().ToString("N"), IsNew = true };
			m_sessions[s.Id] = s;
			return s;
		}

		readonly Dictionary<string, object> m_parts = new Dictionary<string, object>();

		/// <summary>The shared data of an area (world map, alliances, boards ...), made on first use from the seed's section of that name.</summary>
		public T Part<T>(string name, Func<JsonNode, T> make)
		{
			if (!m_parts.TryGetValue(name, out var p)) m_parts[name] = p = make(Seed[name]);
			return (T)p;
		}

		public string NewSecret(int length)
		{
			const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
			return new string(Enumerable.Range(0, length).Select(_ => chars[m_random.Next(chars.Length)]).ToArray());
		}

		public long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }
	}
}
