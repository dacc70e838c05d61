// Stand-in for the game's server: the answers to each X.do, computed from the request's form and the state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>Marks a method of Api as the answer to one X.do.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class RouteAttribute : Attribute
	{
		public readonly string Path;
		public RouteAttribute(string path) { Path = path; }
	}

	public static partial class Api
	{
		/// <summary>Maintenance: the startup check answers it, other requests pass it through.</summary>
		public const int Maintenance = -4;
		/// <summary>The kc_id and password fit no account.</summary>
		public const int ErrNoAccount = 1001;
		/// <summary>The request needs a logged-in session (AUTH first).</summary>
		public const int ErrNotLoggedIn = 1002;
		/// <summary>A new account's KCID is empty or taken, or its password empty.</summary>
		public const int ErrAccountRefused = 10401;
		/// <summary>No world of that id.</summary>
		public const int ErrNoWorld = 10402;
		/// <summary>The player's name is empty or another player's.</summary>
		public const int ErrNameRefused = 10403;
		/// <summary>The typed KCID and password fit no account (the player may type them again).</summary>
		public const int ErrWrongAccount = 10404;

		/// <summary>Every X.do this server answers: the methods of Api marked with [Route].</summary>
		public static readonly Dictionary<string, Func<Call, Dictionary<string, object>>> Routes = FindRoutes();

		static Dictionary<string, Func<Call, Dictionary<string, object>>> FindRoutes()
		{
			var routes = new Dictionary<string, Func<Call, Dictionary<string, object>>>();
			foreach (var m in typeof(Api).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				foreach (RouteAttribute r in m.GetCustomAttributes(typeof(RouteAttribute), false))
					routes.Add(r.Path, (Func<Call, Dictionary<string, object>>)Delegate.CreateDelegate(typeof(Func<Call, Dictionary<string, object>>), m));
			return routes;
		}

		/// <summary>Where the asset list and bundles are served (GET), as StartupCheck.do's url says.</summary>
		public const string ContentsDir = "contents/";

		// The asset list: the seed's bundles in the form ResourceManager reads; a bundle is a blank file.
		public static byte[] Contents(string name, State state)
		{
			var bundles = (state.Seed["bundles"]?.AsArray() ?? new JsonArray()).Select(b => (string)b["name"]).ToList();
			if (name == "version_assets.xml" || name == "version_ext_assets.xml")
			{
				var xml = "<bundles>" + string.Concat(name == "version_assets.xml" ? bundles.Select(b =>
					"<bundle ignore=\"0\" noasset=\"0\" ver=\"1\">" + System.Security.SecurityElement.Escape(b) + "</bundle>") : new string[0]) + "</bundles>";
				return System.Text.Encoding.UTF8.GetBytes(xml);
			}
			foreach (var b in bundles) if (name == b + "_assets.unity3d") return new byte[0];
			return null;
		}

		public static Dictionary<string, object> Ok() { return new Dictionary<string, object> { { "res_code", 0 } }; }

		public static Dictionary<string, object> Error(int code, string message)
		{
			return new Dictionary<string, object> { { "res_code", code }, { "error_msg", message } };
		}

		public static Dictionary<string, object> With(this Dictionary<string, object> d, string key, object value) { d[key] = value; return d; }

		// The bundle addresses point at this server; in maintenance the answer is -4 with the notice pages.
		[Route("StartupCheck.do")]
		static Dictionary<string, object> StartupCheck(Call c)
		{
			var seed = c.State.Seed["startup"]?.AsObject() ?? new JsonObject();
			string contents = "http://" + c.State.Host + "/contents/";
			if ((bool?)seed["maintenance"] == true)
				return Error(Maintenance, "maintenance").With("maintenance_url", Enumerable.Repeat(contents + "maintenance.html", 9).ToArray());
			return Ok().With("is_starting", 1).With("url", contents).With("url_full", contents)
				.With("redirect_url", string.Empty).With("service_end_flg", (int?)seed["service_end_flg"] ?? 0)
				.With("cp_end_flg", (int?)seed["cp_end_flg"] ?? 0);
		}

		// The account screen (before login): the account's paid-currency balance, always 0 here, and the refund page.
		[Route("UserCpInfo.do")]
		static Dictionary<string, object> UserCpInfo(Call c)
		{
			if (!c.State.Accounts.Any(x => x.Kcid == c.Str("kc_id") && x.Password == c.Str("password"))) return Error(ErrNoAccount, "no such account");
			return Ok().With("cp", 0).With("url", "http://" + c.State.Host + "/" + ContentsDir + "refund.html");
		}

		// AUTH: the account of kc_id and password; the game server is this same server.
		// A new account of the typed KCID and password; its player is made at its first AUTH.
		[Route("RegistAccount.do")]
		static Dictionary<string, object> RegistAccount(Call c)
		{
			string kcid = c.Str("kc_id"), password = c.Str("password");
			if (kcid.Length == 0 || password.Length == 0 || c.State.Accounts.Any(x => x.Kcid == kcid))
				return Error(ErrAccountRefused, "that ID can't be used");
			c.State.Accounts.Add(new Account { Kcid = kcid, Password = password, Uuid = c.Str("uuid") });
			return Ok().With("sim_fqdn", c.State.Host).With("act_fqdn", "127.0.0.1").With("act_port", "0").With("user_id", -1)
				.With("serial_id", c.State.Accounts.Count.ToString("D8")).With("mail_address", string.Empty);
		}

		// An account the player already has, typed on the account screen: a wrong KCID or password is refused.
		[Route("KCIDInput.do")]
		static Dictionary<string, object> KCIDInput(Call c)
		{
			if (!c.State.Accounts.Any(x => x.Kcid == c.Str("kc_id") && x.Password == c.Str("password"))) return Error(ErrWrongAccount, "wrong ID or password");
			return Ok();
		}

		static JsonArray Worlds(Call c) { return c.State.Seed["worlds"]?.AsArray() ?? new JsonArray(); }

		[Route("WorldList.do")]
		static Dictionary<string, object> WorldList(Call c)
		{
			return Ok().With("world_list", Worlds(c).Select(w => (object)new Dictionary<string, object> { { "world_id", (int)w["world_id"] }, { "name", (string)w["name"] } }).ToList());
		}

		[Route("WorldSelect.do")]
		static Dictionary<string, object> WorldSelect(Call c)
		{
			if (!c.State.Accounts.Any(x => x.Kcid == c.Str("kc_id") && x.Password == c.Str("password"))) return Error(ErrNoAccount, "no such account");
			var w = Worlds(c).FirstOrDefault(x => (int)x["world_id"] == c.Int("world_id"));
			if (w == null) return Error(ErrNoWorld, "no such world");
			return Ok().With("world_id", (int)w["world_id"]).With("name", (string)w["name"]);
		}

		// AUTH: the account's ids and servers, with the town's master data (tile types and levels, the areas) and
		// the masters of the monsters, commanders and monster skills (Api.UnitEdit.cs).
		// An account's first AUTH makes its player, who starts at the opening.
		[Route("Auth.do")]
		static Dictionary<string, object> Auth(Call c)
		{
			var a = c.State.Accounts.FirstOrDefault(x => x.Kcid == c.Str("kc_id") && x.Password == c.Str("password"));
			if (a == null) return Error(ErrNoAccount, "no such account");
			bool isNew = a.UserId == 0;
			if (isNew) { a.UserId = c.State.Accounts.Max(x => x.UserId) + 1; a.StartSeq = OpeningActionBefore; }
			a.WorldId = c.Int("world_id");
			c.Session.Account = a;
			return UnitEditMasters(c, Ok()).With("user_id", a.UserId).With("sim_fqdn", c.State.Host).With("act_fqdn", "127.0.0.1")
				.With("act_port", "0").With("is_new_user", isNew ? 1 : 0)
				.With("exist_user_name", a.Name.Length > 0 ? 1 : 0)
				.With("tile_type", TileTypes(Master(c))).With("tile_level", TileLevels(Master(c))).With("city_area", CityAreas())
				.With("field_material", Master(c).Seed["field_material"]?.AsArray().Select(r => (object)r.AsArray().Select(v => (int)v).ToArray()).ToList() ?? new List<object>())
				.With("shop_item_price", Master(c).Seed["shop_item_price"]?.AsObject().ToDictionary(kv => kv.Key, kv => (object)(int)kv.Value) ?? new Dictionary<string, object>());
		}

		// LOGIN: the step of the start sequence the account is at, and the server clocks.
		[Route("Login.do")]
		static Dictionary<string, object> Login(Call c)
		{
			var a = c.Account;
			a.LoginCount++;
			return Ok().With("dp_base", 0).With("dp_friend", 0).With("dp_friend_cp", 0).With("dp_ghost", 0)
				.With("start_seq", a.StartSeq).With("game_tm_sec", c.State.Now).With("real_tm_msec", c.State.Now * 1000)
				.With("daily_login_num", a.LoginCount);
		}

		/// <summary>The start step of a new player: the opening, before its action part.</summary>
		const int OpeningActionBefore = 1;

		[Route("RegistUser.do")]
		static Dictionary<string, object> RegistUser(Call c)
		{
			var a = c.Account;
			string name = c.Str("name").Trim();
			if (name.Length == 0 || c.State.Accounts.Any(x => x != a && x.Name == name)) return Error(ErrNameRefused, "that name can't be used");
			a.Name = name;
			return UnitEditMasters(c, Ok()).With("user_id", a.UserId);
		}

		[Route("Playbit.do")]
		static Dictionary<string, object> Playbit(Call c) { return Ok(); }

		[Route("PushNotificationUpdate.do")]
		static Dictionary<string, object> PushNotificationUpdate(Call c)
		{
			var a = c.State.Accounts.FirstOrDefault(x => x.Kcid == c.Str("kc_id"));
			if (a == null) return Error(ErrNoAccount, "no such account");
			a.PushSettings = c.Int("push_settings");
			return Ok();
		}
	}
}
