// Stand-in for the game's server: the town area (the player's own town and its facilities, trade, ruins,
// the field map around it, fortresses and land clearing on fields, the castle's area, feeds, the monster
// views for marching).
// Each answer is computed from the posted form and the account's town (made from the seed's "town" section).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Api
	{
		// Town errors: all non-fatal in the client (10000+), shown in a dialog and the screen goes on.
		/// <summary>The field is not the player's (or does not exist).</summary>
		public const int ErrTownField = 10301;
		/// <summary>No facility at the posted grid square.</summary>
		public const int ErrTownNoTile = 10302;
		/// <summary>Not enough wood, stone or iron.</summary>
		public const int ErrTownResources = 10303;
		/// <summary>The facility is at its highest level.</summary>
		public const int ErrTownMaxLevel = 10304;
		/// <summary>Every build slot is in use, or the tile / field already has work running.</summary>
		public const int ErrTownBusy = 10305;
		/// <summary>The facility cannot be touched yet.</summary>
		public const int ErrTownNotYet = 10306;
		/// <summary>Not enough CP: anything paid with CP is refused (billing answers unpaid).</summary>
		public const int ErrTownNoCp = 10307;
		/// <summary>No such task (build, fortress work, land clearing) to cancel or finish.</summary>
		public const int ErrTownNoTask = 10308;
		/// <summary>A posted value is out of range.</summary>
		public const int ErrTownBadArg = 10309;
		/// <summary>The area is already open.</summary>
		public const int ErrTownAreaOpen = 10310;
		/// <summary>No such ruin, or it has no prize to take.</summary>
		public const int ErrTownNoRuin = 10311;
		/// <summary>That operation is not allowed on this facility / field.</summary>
		public const int ErrTownCannot = 10312;
		/// <summary>The player's castle does not stand in the area entered.</summary>
		public const int ErrTownOtherArea = 10313;

		const int TownAreaCount = 35;
		const int CastleTile = 5000;
		const int EmptyTile = 100;
		const int RoadTile = 10000;

		//================================================ state

		sealed class TileType
		{
			public int Id, Category, LevMax, RebuildAfter, IsLeave, IsTouch, IsBattle, CastleLev, UniversityLev, SizeW = 1;
			public string Name = "";
		}

		sealed class TileLevel { public int Id, Level, Wood, Stone, Iron, Time, AVal; }

		/// <summary>The shared town master data and starting data (the seed's "town" section).</summary>
		sealed class TownMaster
		{
			public JsonObject Seed;
			public List<TileType> Types = new List<TileType>();
			public List<TileLevel> Levels = new List<TileLevel>();
			public List<JsonNode> Ruins = new List<JsonNode>();
			public int TradeRate, BuildSametime, ShigenMax, TouchWait, AreasOpen, FortressMax;
			// Where a castle built in each area stands: [area, x, y].
			public List<int[]> Homes = new List<int[]>();
			public int[] AreaCost, FortressCost;
			public int FortressTime, LandRemoveTime, DestroyTime;
			public TileType Type(int id) { return Types.FirstOrDefault(t => t.Id == id); }
			public TileLevel Level(int id, int lev) { return Levels.FirstOrDefault(l => l.Id == id && l.Level == lev); }
		}

		sealed class Tile { public int X, Y, Id, Lev, Item; public long Uniq, T1 = -1, T2 = -1; }

		sealed class BuildTask { public long Id; public int X, Y, Tile, Lev, Kind, Wood, Stone, Iron; public long Tm; } // Kind: 0 level up, 1 rebuild, 2 clear, 3 new facility

		sealed class FieldWork { public int Type; public int Fortresses; public long BuildTm, RemoveTm, LandTm; public int[] Paid; }

		// A unit's work: monsters made for it, or its march to (X, Y) and back.
		sealed class UnitTask { public long Id; public int UnitIdx, MonsId, Num, CommanderId, X, Y, Travel; public long Tm; }

		sealed class TownState
		{
			public int FieldId, X, Y, Area;
			public string Name;
			public double Wood, Stone, Iron;
			public long ResTime;
			public List<Tile> Tiles = new List<Tile>();
			public List<BuildTask> Builds = new List<BuildTask>();
			public List<Tile> Destroys = new List<Tile>();
			public Dictionary<Tile, long> DestroyTm = new Dictionary<Tile, long>();
			public byte[] Areas = new byte[TownAreaCount];
			public long NextId = 1;
			public List<Dictionary<string, object>> Bookmarks = new List<Dictionary<string, object>>();
			public List<Dictionary<string, object>> Feeds = new List<Dictionary<string, object>>();
			// Notices waiting for the player: the next town reply shows them once.
			public List<Dictionary<string, object>> Popups = new List<Dictionary<string, object>>();
			public Dictionary<long, int> RuinStatus = new Dictionary<long, int>();
			public HashSet<long> RuinsTaken = new HashSet<long>();
			public Dictionary<int, FieldWork> Fields = new Dictionary<int, FieldWork>();
			public HashSet<int> Cleared = new HashSet<int>();
			public List<UnitTask> Creates = new List<UnitTask>(), Sorties = new List<UnitTask>(), Returns = new List<UnitTask>();
		}

		static int J(JsonNode n, string k, int d = 0) { var v = n?[k]; return v == null ? d : (int)v; }
		static string JS(JsonNode n, string k, string d = "") { var v = n?[k]; return v == null ? d : (string)v; }

		static TownMaster Master(Call c)
		{
			return c.State.Part("town", node =>
			{
				var seed = node as JsonObject ?? new JsonObject();
				var m = new TownMaster { Seed = seed };
				foreach (var t in seed["tile_type"]?.AsArray() ?? new JsonArray())
					m.Types.Add(new TileType { Id = J(t, "id"), Name = JS(t, "name"), Category = J(t, "category"), LevMax = J(t, "lev_max", 1),
						RebuildAfter = J(t, "rebuild_after_tile"), IsLeave = J(t, "is_leave"), IsTouch = J(t, "is_touch"), IsBattle = J(t, "is_battle"),
						CastleLev = J(t, "castle_lev"), UniversityLev = J(t, "university_lev"), SizeW = J(t, "size_w", 1) });
				// Levels: per tile a list of [wood, stone, iron, seconds, a_val] from level 1 up; level 0 is the planned tile (cost of level 1, no effect).
				foreach (var kv in seed["tile_level"]?.AsObject() ?? new JsonObject())
				{
					int id = int.Parse(kv.Key);
					var rows = kv.Value.AsArray();
					for (int i = 0; i < rows.Count; i++)
					{
						var r = rows[i].AsArray();
						var l = new TileLevel { Id = id, Level = i + 1, Wood = (int)r[0], Stone = (int)r[1], Iron = (int)r[2], Time = (int)r[3], AVal = (int)r[4] };
						m.Levels.Add(l);
						if (i == 0) m.Levels.Add(new TileLevel { Id = id, Level = 0, Wood = l.Wood, Stone = l.Stone, Iron = l.Iron, Time = l.Time, AVal = l.AVal });
					}
				}
				m.Ruins.AddRange(seed["ruins"]?.AsArray() ?? new JsonArray());
				m.TradeRate = J(seed, "trade_rate", 80);
				m.BuildSametime = J(seed, "build_sametime", 2);
				m.ShigenMax = J(seed, "shigen_max", 10000);
				m.TouchWait = J(seed, "touch_wait", 600);
				m.AreasOpen = J(seed, "areas_open", 9);
				foreach (var h in seed["homes"]?.AsArray() ?? new JsonArray()) m.Homes.Add(new[] { J(h, "area"), J(h, "x"), J(h, "y") });
				m.FortressMax = J(seed, "fortress_max", 3);
				m.AreaCost = (seed["area_cost"]?.AsArray() ?? new JsonArray(500, 500, 500)).Select(x => (int)x).ToArray();
				m.FortressCost = (seed["fortress_cost"]?.AsArray() ?? new JsonArray(300, 300, 300)).Select(x => (int)x).ToArray();
				m.FortressTime = J(seed, "fortress_time", 600);
				m.LandRemoveTime = J(seed, "land_remove_time", 300);
				m.DestroyTime = J(seed, "destroy_time", 60);
				return m;
			});
		}

		static int FieldIdOf(int x, int y) { return (y + 1200) * 2401 + (x + 1200) + 1; }
		static int FieldX(int id) { return (id - 1) % 2401 - 1200; }
		static int FieldY(int id) { return (id - 1) / 2401 - 1200; }

		/// <summary>The account's town, made from the seed on first use in the area given (else the first), at that area's
		/// place (each account's town stands a few squares apart).</summary>
		static TownState Town(Call c, int area = 0)
		{
			var a = c.Account;
			var m = Master(c);
			var t = a.Part("town", () =>
			{
				var home = m.Homes.FirstOrDefault(h => h[0] == area) ?? m.Homes.FirstOrDefault() ?? new int[3];
				var s = new TownState { Area = home[0], X = home[1] + (a.UserId - 1) * 6, Y = home[2] };
				s.FieldId = FieldIdOf(s.X, s.Y);
				s.Name = JS(m.Seed, "field_name", "Town");
				var res = m.Seed["resource"];
				s.Wood = J(res, "wood", 1000); s.Stone = J(res, "stone", 1000); s.Iron = J(res, "iron", 1000);
				s.ResTime = c.State.Now;
				foreach (var n in m.Seed["tiles"]?.AsArray() ?? new JsonArray())
				{
					var r = n.AsArray();
					var tile = new Tile { X = (int)r[0], Y = (int)r[1], Id = (int)r[2], Lev = (int)r[3], Uniq = s.NextId++ };
					var tt = m.Type(tile.Id);
					if (tt != null && tt.IsTouch != 0) { tile.T1 = c.State.Now; tile.T2 = c.State.Now + m.TouchWait * 6; }
					s.Tiles.Add(tile);
				}
				for (int i = 0; i < m.AreasOpen && i < TownAreaCount; i++) s.Areas[AreaOrder(i)] = 1;
				foreach (var b in m.Seed["bookmarks"]?.AsArray() ?? new JsonArray())
				{
					int fx = s.X + J(b, "dx"), fy = s.Y + J(b, "dy");
					s.Bookmarks.Add(new Dictionary<string, object> { { "field_id", FieldIdOf(fx, fy) }, { "x", fx }, { "y", fy }, { "level", GenField(m, s, fx, fy).Lev }, { "name", JS(b, "name") } });
				}
				foreach (var f in m.Seed["feed"]?.AsArray() ?? new JsonArray())
					s.Feeds.Add(new Dictionary<string, object> { { "time", c.State.Now - J(f, "ago") }, { "uniq_id", s.NextId++ }, { "detail", JS(f, "detail") } });
				foreach (var p in m.Seed["popups"]?.AsArray() ?? new JsonArray())
					s.Popups.Add(new Dictionary<string, object> { { "msg1", JS(p, "msg1") }, { "msg2", JS(p, "msg2") }, { "msg3", JS(p, "msg3") } });
				foreach (var r in m.Ruins) s.RuinStatus[(long)r["ruins_id"]] = J(r, "status", 1);
				// Work under way when the account starts: monsters being made, units marching, fortresses on its land.
				var tasks = m.Seed["tasks"];
				foreach (var n in tasks?["create"]?.AsArray() ?? new JsonArray())
					s.Creates.Add(new UnitTask { Id = s.NextId++, UnitIdx = J(n, "unit_idx"), MonsId = J(n, "mons_id"), Num = J(n, "num", 1), Tm = c.State.Now + J(n, "time") });
				foreach (var n in tasks?["sortie"]?.AsArray() ?? new JsonArray())
					s.Sorties.Add(new UnitTask { Id = s.NextId++, UnitIdx = J(n, "unit_idx"), CommanderId = J(n, "commander_id"), X = s.X + J(n, "dx"), Y = s.Y + J(n, "dy"),
						Travel = J(n, "time"), Tm = c.State.Now + J(n, "time") });
				foreach (var n in tasks?["bases"]?.AsArray() ?? new JsonArray())
					s.Fields[FieldIdOf(s.X + J(n, "dx"), s.Y + J(n, "dy"))] = new FieldWork { Type = J(n, "type"), Fortresses = J(n, "fortresses"),
						BuildTm = J(n, "build") > 0 ? c.State.Now + J(n, "build") : 0, Paid = m.FortressCost };
				return s;
			});
			Advance(c, m, t);
			return t;
		}

		// The 35 areas form a 7 x 5 block grid; the opening order starts at the centre block (17) and spreads out.
		static int AreaOrder(int i)
		{
			var order = Enumerable.Range(0, TownAreaCount).OrderBy(n => Math.Abs(n % 7 - 3) + Math.Abs(n / 7 - 2)).ThenBy(n => n).ToList();
			return order[i];
		}

		static List<Dictionary<string, object>> CityAreas()
		{
			var list = new List<Dictionary<string, object>>();
			for (int i = 0; i < TownAreaCount; i++)
				list.Add(new Dictionary<string, object> { { "id", i }, { "x", 4 + (i % 7) * 8 }, { "y", 12 + (i / 7) * 8 }, { "w", 8 }, { "h", 8 }, { "floor", 0 } });
			return list;
		}

		static int AreaAt(int x, int y)
		{
			if (x < 4 || y < 12) return -1;
			int ax = (x - 4) / 8, ay = (y - 12) / 8;
			return ax < 7 && ay < 5 ? ay * 7 + ax : -1;
		}

		/// <summary>Resources grow with the resource tiles; finished tasks are applied.</summary>
		static void Advance(Call c, TownMaster m, TownState t)
		{
			long now = c.State.Now;
			var inc = Income(m, t);
			double hours = Math.Max(0, now - t.ResTime) / 3600.0;
			int max = ShigenMax(m, t);
			t.Wood = Grow(t.Wood, inc[0] * hours, max); t.Stone = Grow(t.Stone, inc[1] * hours, max); t.Iron = Grow(t.Iron, inc[2] * hours, max);
			t.ResTime = now;
			foreach (var b in t.Builds.Where(b => b.Tm <= now).ToList())
			{
				t.Builds.Remove(b);
				if (b.Kind == 3) t.Tiles.Add(new Tile { X = b.X, Y = b.Y, Id = b.Tile, Uniq = t.NextId++ });
				var tile = TileAt(t, b.X, b.Y);
				if (tile == null) continue;
				if (b.Kind == 1) { tile.Id = m.Type(tile.Id)?.RebuildAfter ?? tile.Id; tile.Lev = 1; }
				else if (b.Kind == 2) { tile.Id = EmptyTile; tile.Lev = 1; }
				else tile.Lev = b.Lev;
				var tt = m.Type(tile.Id);
				if (tt != null && tt.IsTouch != 0 && tile.T1 < 0) { tile.T1 = now + m.TouchWait; tile.T2 = now + m.TouchWait * 6; }
			}
			foreach (var d in t.Destroys.Where(d => t.DestroyTm[d] <= now).ToList())
			{
				t.Destroys.Remove(d); t.DestroyTm.Remove(d);
				d.Id = EmptyTile; d.Lev = 1; d.T1 = d.T2 = -1;
			}
			foreach (var f in t.Fields.Values)
			{
				if (f.BuildTm > 0 && f.BuildTm <= now) { f.BuildTm = 0; f.Fortresses++; }
				if (f.RemoveTm > 0 && f.RemoveTm <= now) { f.RemoveTm = 0; f.Fortresses = Math.Max(0, f.Fortresses - 1); }
			}
			foreach (var kv in t.Fields.Where(kv => kv.Value.LandTm > 0 && kv.Value.LandTm <= now).ToList())
			{
				kv.Value.LandTm = 0; t.Cleared.Add(kv.Key);
			}
			// Made monsters join their unit; a unit that arrived comes back the way it went.
			t.Creates.RemoveAll(u => u.Tm <= now);
			t.Returns.RemoveAll(u => u.Tm <= now);
			foreach (var u in t.Sorties.Where(u => u.Tm <= now).ToList())
			{
				t.Sorties.Remove(u);
				t.Returns.Add(new UnitTask { Id = t.NextId++, UnitIdx = u.UnitIdx, CommanderId = u.CommanderId, X = u.X, Y = u.Y, Travel = u.Travel, Tm = u.Tm + u.Travel });
			}
		}

		static double Grow(double v, double add, int max) { return v >= max ? v : Math.Min(max, v + add); }

		static double[] Income(TownMaster m, TownState t)
		{
			var inc = new double[3];
			foreach (var tile in t.Tiles)
			{
				var tt = m.Type(tile.Id);
				if (tt == null || tt.Category != 1 || tile.Lev < 1) continue;
				int kind = (tile.Id / 100) % 10; // 1000: wood, 1100: stone, 1200: iron
				if (kind <= 2) inc[kind] += m.Level(tile.Id, tile.Lev)?.AVal ?? 0;
			}
			return inc;
		}

		static int ShigenMax(TownMaster m, TownState t)
		{
			int max = m.ShigenMax;
			foreach (var tile in t.Tiles.Where(x => x.Id == 3000 && x.Lev > 0)) max += m.Level(tile.Id, tile.Lev)?.AVal ?? 0; // warehouses
			return max;
		}

		static Tile TileAt(TownState t, int x, int y) { return t.Tiles.FirstOrDefault(a => a.X == x && a.Y == y); }

		static Dictionary<string, object> Resource(Call c, TownMaster m, TownState t)
		{
			var inc = Income(m, t);
			Func<double, double, Dictionary<string, object>> sh = (now, i) => new Dictionary<string, object> { { "now", Math.Floor(now) }, { "inc", i }, { "inc_bonus", 0 } };
			int crystal = J(m.Seed["resource"], "crystal");
			return new Dictionary<string, object> {
				{ "wood", sh(t.Wood, inc[0]) }, { "stone", sh(t.Stone, inc[1]) }, { "iron", sh(t.Iron, inc[2]) },
				{ "shigen_max", ShigenMax(m, t) }, { "crystal", crystal }, { "cp", 0 }, { "cp_buy", 0 }, { "cp_free", 0 },
				{ "dp", J(m.Seed["resource"], "dp") }, { "client_wait", 0 } };
		}

		static bool Pay(TownState t, int wood, int stone, int iron)
		{
			if (t.Wood < wood || t.Stone < stone || t.Iron < iron) return false;
			t.Wood -= wood; t.Stone -= stone; t.Iron -= iron;
			return true;
		}

		static TownState OwnField(Call c, int fieldId)
		{
			var t = Town(c);
			if (fieldId != 0 && fieldId != t.FieldId) throw new ApiError(ErrTownField, "not your town");
			return t;
		}

		//================================================ the town

		static Dictionary<string, object> TownReply(Call c, TownMaster m, TownState t, bool opening)
		{
			long now = c.State.Now;
			var castle = t.Tiles.FirstOrDefault(x => m.Type(x.Id)?.Category == 3);
			var univ = t.Tiles.FirstOrDefault(x => x.Id == 2100);
			int castleLev = castle?.Lev ?? 1;
			// Every kind with how many stand (new builds running count) and how many may.
			var counts = m.Types.Select(tt => (object)new object[] { tt.Id, t.Tiles.Count(x => x.Id == tt.Id) + t.Builds.Count(b => b.Kind == 3 && b.Tile == tt.Id), MayStand(m, tt, castleLev) }).ToList();
			var roads = new ulong[64];
			foreach (var r in m.Seed["roads"]?.AsArray() ?? new JsonArray())
			{
				var a = r.AsArray();
				int y = (int)a[0];
				for (int x = (int)a[1]; x <= (int)a[2]; x++) if (y >= 0 && y < 64 && x >= 0 && x < 64) roads[y] |= 0x8000000000000000ul >> x;
			}
			var running = t.Builds.OrderBy(b => b.Tm).ToList();
			var reply = Ok()
				.With("server_tm", now).With("reload_time", now + 300)
				.With("field_id", t.FieldId).With("field_name", t.Name).With("field_type", 2).With("lev", castleLev).With("vari", 0)
				.With("castle_tile_level", castleLev).With("university_tile_level", univ?.Lev ?? 0)
				.With("hp_now", 1000 * castleLev).With("hp_max", 1000 * castleLev)
				.With("headcount_now", 0).With("monster_max", 10 + 5 * castleLev)
				.With("town_x0", 4).With("town_x1", 59).With("town_y0", 12).With("town_y1", 51)
				.With("build_sametime", m.BuildSametime).With("build_reserve_free", 0).With("build_reserve_cp", 0)
				.With("now_build_sametime", running.Count).With("now_build_reserve", 0)
				.With("final_area_flag", t.Areas.All(b => b != 0) ? 1 : 0)
				.With("quest", new Dictionary<string, object>()).With("support", new Dictionary<string, object> { { "supports", new object[0] } })
				.With("skit", new Dictionary<string, object>()).With("resource", Resource(c, m, t))
				.With("tiles", t.Tiles.Select(x => (object)new Dictionary<string, object> {
					{ "x", x.X }, { "y", x.Y }, { "tile", x.Id }, { "lev", x.Lev }, { "uniq", x.Uniq }, { "t1", x.T1 }, { "t2", x.T2 }, { "item", x.Item } }).ToList())
				.With("road", new Dictionary<string, object> { { "road_enable", true }, { "roads", roads } })
				.With("tile_type_count", counts)
				.With("workers_house_touch_boost", new int[0]).With("support_build_bonus", new float[0]).With("support_crystal_bonus", new object[0])
				.With("areas", t.Areas.Select(b => (int)b).ToArray())
				.With("task_build", running.Select(b => (object)new Dictionary<string, object> {
					{ "id", b.Id }, { "tile", b.Tile }, { "lev", b.Lev }, { "tx", b.X }, { "ty", b.Y }, { "tm", b.Tm }, { "is_exec", 1 }, { "cancel", 1 } }).ToList())
				.With("task_destroy", t.Destroys.Select(d => (object)new Dictionary<string, object> { { "tx", d.X }, { "ty", d.Y } }).ToList())
				.With("task_create", t.Creates.Select(u => (object)new Dictionary<string, object> { { "unit_idx", u.UnitIdx }, { "mons_id", u.MonsId },
					{ "mons_awake_level", 0 }, { "mons_edition_type", 0 }, { "num", u.Num }, { "tm", u.Tm } }).ToList())
				.With("task_sortie", Sorties(t)).With("task_return", Returns(t)).With("other_town_task", OtherTownTasks(m, t))
				.With("feed", t.Feeds.ToList());
			if (t.Popups.Count > 0) { reply.With("popup_message_list", t.Popups.ToList()); t.Popups.Clear(); }
			if (opening)
			{
				// The first town of the tutorial also brings the tile types and the area list (else AUTH brings them).
				reply.With("tutorial_mode", 1).With("tutorial_val", castle?.Id ?? CastleTile);
				reply.With("tile_type", TileTypes(m)).With("city_area", CityAreas());
			}
			return reply;
		}

		// How many facilities of a kind a town may have: one castle, resource tiles two a castle level, other facilities one;
		// field tiles, field fortresses and roads are not built in the town.
		static int MayStand(TownMaster m, TileType tt, int castleLev)
		{
			switch (tt.Category)
			{
				case 0: case 6: case 7: return 0;
				case 3: return 1;
				case 1: return 2 * castleLev;
				default: return castleLev;
			}
		}

		static List<object> Sorties(TownState t)
		{
			return t.Sorties.Select(u => (object)new Dictionary<string, object> { { "id", u.Id }, { "from_field_id", t.FieldId }, { "unit_idx", u.UnitIdx },
				{ "commander_id", u.CommanderId }, { "x", u.X }, { "y", u.Y }, { "tm", u.Tm }, { "cancel", 0 } }).ToList();
		}

		static List<object> Returns(TownState t)
		{
			return t.Returns.Select(u => (object)new Dictionary<string, object> { { "id", u.Id }, { "from_field_id", t.FieldId }, { "unit_idx", u.UnitIdx },
				{ "commander_id", u.CommanderId }, { "x", u.X }, { "y", u.Y }, { "tm", u.Tm }, { "immediate", 0 } }).ToList();
		}

		// The work under way at the player's other bases (its land around the town): fortresses being built or removed, land being cleared.
		static List<object> OtherTownTasks(TownMaster m, TownState t)
		{
			var list = new List<object>();
			foreach (var kv in t.Fields.OrderBy(kv => kv.Key))
			{
				string fort = m.Type(6000 + kv.Value.Type * 100)?.Name ?? "", land = "Field " + FieldX(kv.Key) + "," + FieldY(kv.Key);
				foreach (var (tm, name) in new[] { (kv.Value.BuildTm, fort), (kv.Value.RemoveTm, fort), (kv.Value.LandTm, land) })
					if (tm > 0) list.Add(new Dictionary<string, object> { { "field_id", kv.Key }, { "lx", FieldX(kv.Key) }, { "ly", FieldY(kv.Key) }, { "name", name }, { "tm", tm } });
			}
			return list;
		}

		static List<object> TileTypes(TownMaster m)
		{
			return m.Types.Select(t => (object)new Dictionary<string, object> {
				{ "id", t.Id }, { "name", t.Name }, { "category", t.Category }, { "lev_max", t.LevMax }, { "rebuild_after_tile", t.RebuildAfter },
				{ "is_leave", t.IsLeave }, { "is_touch", t.IsTouch }, { "is_battle", t.IsBattle }, { "castle_lev", t.CastleLev },
				{ "university_lev", t.UniversityLev }, { "size_w", t.SizeW } }).ToList();
		}

		static List<object> TileLevels(TownMaster m)
		{
			return m.Levels.Select(l => (object)new Dictionary<string, object> {
				{ "id", l.Id }, { "level", l.Level }, { "wood", l.Wood }, { "stone", l.Stone }, { "iron", l.Iron }, { "time", l.Time }, { "a_val", l.AVal } }).ToList();
		}

		// The town of the field (0 = the player's own).
		[Route("Town.do")]
		static Dictionary<string, object> TownDo(Call c)
		{
			var t = OwnField(c, c.Int("field_id"));
			return TownReply(c, Master(c), t, false);
		}

		// The tutorial's first town: logs in with the stored kc_id and password, then answers as Town.do.
		[Route("OpeningTown.do")]
		static Dictionary<string, object> OpeningTown(Call c)
		{
			if (c.Session.Account == null)
			{
				var a = c.State.Accounts.FirstOrDefault(x => x.Kcid == c.Str("kc_id") && x.Password == c.Str("password"));
				if (a == null) return Error(ErrNoAccount, "no such account");
				a.WorldId = c.Int("world_id");
				c.Session.Account = a;
			}
			return TownReply(c, Master(c), Town(c), true);
		}

		//================================================ facilities

		[Route("CityTileTouch.do")]
		static Dictionary<string, object> CityTileTouch(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			var tile = TileAt(t, c.Int("x"), c.Int("y"));
			if (tile == null) return Error(ErrTownNoTile, "no facility there");
			var tt = m.Type(tile.Id);
			if (tt == null || tt.IsTouch == 0 || tile.Lev < 1) return Error(ErrTownCannot, "this facility cannot be touched");
			long now = c.State.Now;
			if (tile.T1 < 0 || tile.T1 > now) return Error(ErrTownNotYet, "not ready yet");
			// The stock gathered since t1 (full at t2) goes to the resource the tile makes, or to all three for the castle.
			double part = tile.T2 > tile.T1 ? Math.Min(1.0, (now - tile.T1 + m.TouchWait) / (double)(tile.T2 - tile.T1 + m.TouchWait)) : 1.0;
			double gain = Math.Floor((m.Level(tile.Id, tile.Lev)?.AVal ?? 10) * part);
			int max = ShigenMax(m, t);
			int kind = (tile.Id / 100) % 10;
			if (tt.Category == 1 && kind == 0) t.Wood = Math.Min(max, t.Wood + gain);
			else if (tt.Category == 1 && kind == 1) t.Stone = Math.Min(max, t.Stone + gain);
			else if (tt.Category == 1 && kind == 2) t.Iron = Math.Min(max, t.Iron + gain);
			else { t.Wood = Math.Min(max, t.Wood + gain); t.Stone = Math.Min(max, t.Stone + gain); t.Iron = Math.Min(max, t.Iron + gain); }
			tile.T1 = now + m.TouchWait;
			tile.T2 = now + m.TouchWait * 6;
			return Ok().With("next_touch_tm", tile.T1);
		}

		static Dictionary<string, object> StartBuild(Call c, int kind)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			if (c.Int("cp") > 0) return Error(ErrTownNoCp, "not enough CP");
			int x = c.Int("x"), y = c.Int("y");
			var tile = TileAt(t, x, y);
			if (tile == null && kind == 0 && c.Form.ContainsKey("tile")) return StartNewBuild(c, m, t, x, y, m.Type(c.Int("tile")));
			if (tile == null) return Error(ErrTownNoTile, "no facility there");
			var tt = m.Type(tile.Id);
			if (tt == null) return Error(ErrTownCannot, "unknown facility");
			if (t.Builds.Any(b => b.X == x && b.Y == y) || t.Destroys.Contains(tile)) return Error(ErrTownBusy, "work is already running here");
			if (t.Builds.Count >= m.BuildSametime) return Error(ErrTownBusy, "every build slot is in use");
			if (!CityAreaEx_IsOpen(t, x, y)) return Error(ErrTownCannot, "the area is not open");
			TileLevel cost; int lev = tile.Lev + 1, target = tile.Id;
			if (kind == 2)
			{
				if (tt.Category != 0 || tile.Id == EmptyTile) return Error(ErrTownCannot, "nothing to clear");
				cost = m.Level(tile.Id, 1) ?? new TileLevel { Time = 60 };
				lev = 1; target = EmptyTile;
			}
			else if (kind == 1)
			{
				if (tt.RebuildAfter == 0 || tile.Lev < tt.LevMax) return Error(ErrTownCannot, "cannot be rebuilt");
				target = tt.RebuildAfter; lev = 1;
				cost = m.Level(target, 1);
				if (cost == null) return Error(ErrTownCannot, "cannot be rebuilt");
			}
			else
			{
				if (tile.Lev >= tt.LevMax) return Error(ErrTownMaxLevel, "already at the highest level");
				var castle = t.Tiles.FirstOrDefault(a => m.Type(a.Id)?.Category == 3);
				if (tt.Category != 3 && castle != null && lev > castle.Lev + 1) return Error(ErrTownCannot, "raise the castle first");
				cost = m.Level(tile.Id, lev);
				if (cost == null) return Error(ErrTownMaxLevel, "already at the highest level");
			}
			if (!Pay(t, cost.Wood, cost.Stone, cost.Iron)) return Error(ErrTownResources, "not enough resources");
			t.Builds.Add(new BuildTask { Id = t.NextId++, X = x, Y = y, Tile = target, Lev = lev, Kind = kind, Tm = c.State.Now + cost.Time,
				Wood = cost.Wood, Stone = cost.Stone, Iron = cost.Iron });
			return Ok();
		}

		// A new facility (level 1) on a free square of an open area: the castle's level and the number allowed permitting, paid now.
		static Dictionary<string, object> StartNewBuild(Call c, TownMaster m, TownState t, int x, int y, TileType tt)
		{
			if (tt == null) return Error(ErrTownCannot, "unknown facility");
			if (x < 0 || x >= 64 || y < 0 || y >= 64) return Error(ErrTownBadArg, "off the town");
			if (t.Tiles.Any(a => x >= a.X && x < a.X + (m.Type(a.Id)?.SizeW ?? 1) && y >= a.Y && y < a.Y + (m.Type(a.Id)?.SizeW ?? 1))
				|| t.Builds.Any(b => b.X == x && b.Y == y)) return Error(ErrTownBusy, "the square is taken");
			if (!CityAreaEx_IsOpen(t, x, y)) return Error(ErrTownCannot, "the area is not open");
			if (t.Builds.Count >= m.BuildSametime) return Error(ErrTownBusy, "every build slot is in use");
			var castle = t.Tiles.FirstOrDefault(a => m.Type(a.Id)?.Category == 3);
			int castleLev = castle?.Lev ?? 1, standing = t.Tiles.Count(a => a.Id == tt.Id) + t.Builds.Count(b => b.Kind == 3 && b.Tile == tt.Id);
			if (castleLev < tt.CastleLev || standing >= MayStand(m, tt, castleLev)) return Error(ErrTownCannot, "no more of this facility may be built");
			var cost = m.Level(tt.Id, 1);
			if (cost == null) return Error(ErrTownCannot, "unknown facility");
			if (!Pay(t, cost.Wood, cost.Stone, cost.Iron)) return Error(ErrTownResources, "not enough resources");
			t.Builds.Add(new BuildTask { Id = t.NextId++, X = x, Y = y, Tile = tt.Id, Lev = 1, Kind = 3, Tm = c.State.Now + cost.Time,
				Wood = cost.Wood, Stone = cost.Stone, Iron = cost.Iron });
			return Ok();
		}

		static bool CityAreaEx_IsOpen(TownState t, int x, int y)
		{
			int a = AreaAt(x, y);
			return a >= 0 && t.Areas[a] != 0;
		}

		// Level up (ex_build 0) or rebuild at the highest level (ex_build 1); on a free square, a new facility of the posted tile.
		// A CP slot is never granted.
		[Route("CityTileBuild.do")]
		static Dictionary<string, object> CityTileBuild(Call c) { return StartBuild(c, c.Int("ex_build") != 0 ? 1 : 0); }

		// Clearing a field tile (trees, rocks) into empty land; it takes a build slot.
		[Route("CityTileRemove.do")]
		static Dictionary<string, object> CityTileRemove(Call c) { return StartBuild(c, 2); }

		// Cancels a build by batch id; what was paid comes back.
		[Route("CityTileBuildCancel.do")]
		static Dictionary<string, object> CityTileBuildCancel(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			var b = t.Builds.FirstOrDefault(x => x.Id == c.Long("batch_id"));
			if (b == null) return Error(ErrTownNoTask, "no such build");
			t.Builds.Remove(b);
			int max = ShigenMax(m, t);
			t.Wood = Math.Min(max, t.Wood + b.Wood); t.Stone = Math.Min(max, t.Stone + b.Stone); t.Iron = Math.Min(max, t.Iron + b.Iron);
			return Ok();
		}

		// Finishing builds at once costs CP, which the stand-in never has.
		[Route("CityBuildImmediate.do")]
		static Dictionary<string, object> CityBuildImmediate(Call c)
		{
			var t = OwnField(c, c.Int("field_id"));
			if (t.Builds.Count == 0) return Error(ErrTownNoTask, "no build is running");
			return Error(ErrTownNoCp, "not enough CP");
		}

		// Pulls a facility down (not the castle, not a field tile); it becomes empty land after a while.
		[Route("CityTileDestroy.do")]
		static Dictionary<string, object> CityTileDestroy(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			var tile = TileAt(t, c.Int("x"), c.Int("y"));
			if (tile == null) return Error(ErrTownNoTile, "no facility there");
			var tt = m.Type(tile.Id);
			if (tt == null || tt.Category == 3 || tt.Category == 0) return Error(ErrTownCannot, "this facility cannot be pulled down");
			if (t.Builds.Any(b => b.X == tile.X && b.Y == tile.Y) || t.Destroys.Contains(tile)) return Error(ErrTownBusy, "work is already running here");
			t.Destroys.Add(tile);
			t.DestroyTm[tile] = c.State.Now + m.DestroyTime;
			return Ok();
		}

		// Collects a finished leave facility (is_leave, level 2 or more): its level's value goes to each resource and the tile becomes empty land.
		[Route("CityTileLeave.do")]
		static Dictionary<string, object> CityTileLeave(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			var tile = TileAt(t, c.Int("x"), c.Int("y"));
			if (tile == null) return Error(ErrTownNoTile, "no facility there");
			var tt = m.Type(tile.Id);
			if (tt == null || tt.IsLeave == 0 || tile.Lev < 2) return Error(ErrTownCannot, "nothing to collect");
			int gain = m.Level(tile.Id, tile.Lev)?.AVal ?? 0, max = ShigenMax(m, t);
			t.Wood = Math.Min(max, t.Wood + gain); t.Stone = Math.Min(max, t.Stone + gain); t.Iron = Math.Min(max, t.Iron + gain);
			tile.Id = EmptyTile; tile.Lev = 1; tile.T1 = tile.T2 = -1;
			return Ok();
		}

		// Opens an area next to an open one for the seed's cost (or by the unit sent there, which pays the same).
		[Route("CityAreaOpen.do")]
		static Dictionary<string, object> CityAreaOpen(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			int area = c.Int("area");
			if (area < 0 || area >= TownAreaCount) return Error(ErrTownBadArg, "no such area");
			if (t.Areas[area] != 0) return Error(ErrTownAreaOpen, "the area is already open");
			bool next = (area % 7 > 0 && t.Areas[area - 1] != 0) || (area % 7 < 6 && t.Areas[area + 1] != 0)
				|| (area >= 7 && t.Areas[area - 7] != 0) || (area + 7 < TownAreaCount && t.Areas[area + 7] != 0);
			if (!next) return Error(ErrTownCannot, "open a neighbouring area first");
			if (!Pay(t, m.AreaCost[0], m.AreaCost[1], m.AreaCost[2])) return Error(ErrTownResources, "not enough resources");
			t.Areas[area] = 1;
			return Ok();
		}

		//================================================ trade

		// Without "type": the rate and the resources. With it: the other two resources given are traded into type (0 stone, 1 wood, 2 iron) at the rate.
		[Route("Trade.do")]
		static Dictionary<string, object> Trade(Call c)
		{
			var m = Master(c);
			var t = OwnField(c, c.Int("field_id"));
			if (c.Form.ContainsKey("type"))
			{
				int type = c.Int("type");
				if (type < 0 || type > 2) return Error(ErrTownBadArg, "no such resource");
				int stone = type == 0 ? 0 : c.Int("stone"), wood = type == 1 ? 0 : c.Int("wood"), iron = type == 2 ? 0 : c.Int("iron");
				if (stone < 0 || wood < 0 || iron < 0 || stone + wood + iron == 0) return Error(ErrTownBadArg, "nothing to trade");
				if (!Pay(t, wood, stone, iron)) return Error(ErrTownResources, "not enough resources");
				double got = Math.Floor((stone + wood + iron) * (m.TradeRate * 0.01));
				int max = ShigenMax(m, t);
				if (type == 0) t.Stone = Math.Min(max, t.Stone + got);
				else if (type == 1) t.Wood = Math.Min(max, t.Wood + got);
				else t.Iron = Math.Min(max, t.Iron + got);
			}
			return Ok().With("trade_rate", m.TradeRate).With("resource", Resource(c, m, t));
		}

		//================================================ ruins

		const int RuinsPerPage = 10;

		static Dictionary<string, object> RuinRow(Call c, TownState t, JsonNode r)
		{
			long id = (long)r["ruins_id"];
			int fx = t.X + J(r, "dx"), fy = t.Y + J(r, "dy");
			bool mine = J(r, "alliance_flg") == 0;
			return new Dictionary<string, object> {
				{ "ruins_id", id }, { "user_id", mine ? c.Account.UserId : J(r, "user_id") }, { "field_id", FieldIdOf(fx, fy) },
				{ "field_lx", fx }, { "field_ly", fy }, { "field_type", J(r, "field_type", 20) }, { "field_name", JS(r, "field_name") },
				{ "name", JS(r, "name") }, { "status", t.RuinStatus[id] }, { "discovery_tm", c.State.Now - 3600 }, { "limit_tm", c.State.Now + J(r, "limit", 86400) },
				{ "hp", t.RuinStatus[id] == 4 ? 0 : J(r, "hp_max", 1000) }, { "hp_max", J(r, "hp_max", 1000) }, { "alliance_flg", J(r, "alliance_flg") },
				{ "alliance_id", J(r, "alliance_id") }, { "is_discovery", mine ? 1 : 0 }, { "is_attack", t.RuinStatus[id] == 4 ? 0 : 1 }, { "battle_count", J(r, "battle_count") } };
		}

		// type 0 (all) / 1 (own) / 2 (alliance), page from 1; a ruin whose prize was taken is gone.
		[Route("RuinsList.do")]
		static Dictionary<string, object> RuinsList(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int type = c.Int("type"), page = Math.Max(1, c.Int("page"));
			if (type < 0 || type > 2) return Error(ErrTownBadArg, "no such list");
			var all = m.Ruins.Where(r => !t.RuinsTaken.Contains((long)r["ruins_id"])).ToList();
			var user = all.Where(r => J(r, "alliance_flg") == 0).ToList();
			var ally = all.Where(r => J(r, "alliance_flg") != 0).ToList();
			var shown = type == 1 ? user : type == 2 ? ally : all;
			int pageMax = Math.Max(1, (shown.Count + RuinsPerPage - 1) / RuinsPerPage);
			page = Math.Min(page, pageMax);
			return Ok().With("type", type).With("page", page).With("page_max", pageMax)
				.With("num_all", all.Count).With("num_user", user.Count).With("num_alliance", ally.Count)
				.With("ruins_list", shown.Skip((page - 1) * RuinsPerPage).Take(RuinsPerPage).Select(r => (object)RuinRow(c, t, r)).ToList());
		}

		// The prize of a captured ruin (status 4): its resources are added, and the ruin leaves the list. A ruin with no prize is refused.
		[Route("RuinsGetPrize.do")]
		static Dictionary<string, object> RuinsGetPrize(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			long id = c.Long("ruins_id");
			var r = m.Ruins.FirstOrDefault(x => (long)x["ruins_id"] == id);
			if (r == null || t.RuinsTaken.Contains(id)) return Error(ErrTownNoRuin, "no such ruin");
			if (t.RuinStatus[id] != 4) return Error(ErrTownNoRuin, "the ruin is not captured yet");
			if (r["prize"] == null) return Error(ErrTownNoRuin, "the ruin has no prize");
			var p = r["prize"].AsArray().Select(x => (int)x).ToArray();
			int max = ShigenMax(m, t);
			t.Wood = Math.Min(max, t.Wood + p[0]); t.Stone = Math.Min(max, t.Stone + p[1]); t.Iron = Math.Min(max, t.Iron + p[2]);
			t.RuinsTaken.Add(id);
			return Ok().With("ruins_id", id).With("user_id", c.Account.UserId).With("level", J(r, "level", 1)).With("name", JS(r, "name"))
				.With("prize_str", "Wood " + p[0] + " / Stone " + p[1] + " / Iron " + p[2]);
		}

		//================================================ the field map

		sealed class GenFieldInfo { public int Type, Lev, Vari, SubType, UserId; public string Name = ""; public bool Own, Town; }

		// A field square: the player's town, a seeded neighbour's town, or land whose kind and level follow from its coordinates.
		static GenFieldInfo GenField(TownMaster m, TownState t, int x, int y)
		{
			if (x == t.X && y == t.Y) return new GenFieldInfo { Type = 1, Lev = 1, Name = t.Name, Own = true, Town = true };
			foreach (var n in m.Seed["neighbours"]?.AsArray() ?? new JsonArray())
				if (t.X + J(n, "dx") == x && t.Y + J(n, "dy") == y)
					return new GenFieldInfo { Type = 1, Lev = J(n, "level", 1), Name = JS(n, "town"), UserId = J(n, "user_id"), Town = true };
			uint h = (uint)(x * 73856093) ^ (uint)(y * 19349663);
			h ^= h >> 13; h *= 0x5bd1e995; h ^= h >> 15;
			// Wilderness (0) or natural terrain (3: plain, sea, mountain, river, lake as sub_type 0..4); the eight squares around the
			// town are the player's land (2), on its terrain.
			var g = new GenFieldInfo { Type = h % 3 == 0 ? 0 : 3, Lev = 1 + (int)((h >> 4) % 5), Vari = (int)((h >> 8) % 3), SubType = (int)((h >> 12) % 5) };
			g.Own = Math.Abs(x - t.X) <= 1 && Math.Abs(y - t.Y) <= 1;
			if (g.Own) { g.Lev = 1; g.Type = 2; }
			else if (g.Type == 0) g.SubType = 0;
			return g;
		}

		static List<object> BaseList(TownState t, Func<FieldWork, long> tm)
		{
			return t.Fields.Where(kv => tm(kv.Value) > 0).Select(kv => (object)new Dictionary<string, object> {
				{ "field_id", kv.Key }, { "lx", FieldX(kv.Key) }, { "ly", FieldY(kv.Key) }, { "tm", tm(kv.Value) }, { "sub_type", kv.Value.Type } }).ToList();
		}

		[Route("FieldMap.do")]
		static Dictionary<string, object> FieldMap(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Form.ContainsKey("field_id") && c.Int("field_id") > 0 ? c.Int("field_id") : t.FieldId;
			int cx = FieldX(fid), cy = FieldY(fid);
			if (cx < -1200 || cx > 1200 || cy < -1200 || cy > 1200) return Error(ErrTownBadArg, "no such field");
			const int R = 4;
			var fields = new List<object>();
			var users = new Dictionary<int, Dictionary<string, object>>();
			users[c.Account.UserId] = new Dictionary<string, object> { { "user_id", c.Account.UserId }, { "name", c.Account.Name }, { "alliance_id", 0 },
				{ "castle_level", t.Tiles.FirstOrDefault(x => m.Type(x.Id)?.Category == 3)?.Lev ?? 1 },
				{ "attr", 0 }, { "is_beginner", 0 }, { "is_ban", 0 }, { "is_leader", 0 }, { "arena_award_grade", 0 } };
			for (int y = cy - R; y <= cy + R; y++)
				for (int x = cx - R; x <= cx + R; x++)
				{
					if (x < -1200 || x > 1200 || y < -1200 || y > 1200) continue;
					var g = GenField(m, t, x, y);
					int id = FieldIdOf(x, y);
					int owner = g.Own ? c.Account.UserId : g.UserId;
					t.Fields.TryGetValue(id, out var work);
					var f = new Dictionary<string, object> { { "id", id }, { "x", x }, { "y", y }, { "lev", g.Lev }, { "vari", g.Vari }, { "type", g.Type },
						{ "user_id", owner }, { "name", g.Name }, { "fort_lev", work?.Fortresses ?? 0 }, { "sub_type", t.Cleared.Contains(id) ? 0 : g.SubType } };
					fields.Add(f);
					if (g.UserId != 0 && !users.ContainsKey(g.UserId))
					{
						var n = (m.Seed["neighbours"]?.AsArray() ?? new JsonArray()).First(q => J(q, "user_id") == g.UserId);
						users[g.UserId] = new Dictionary<string, object> { { "user_id", g.UserId }, { "name", JS(n, "name") }, { "alliance_id", 0 },
							{ "castle_level", g.Lev }, { "attr", 0 }, { "is_beginner", 0 }, { "is_ban", 0 }, { "is_leader", 0 }, { "arena_award_grade", 0 } };
					}
				}
			var towns = new List<object> { new Dictionary<string, object> { { "lx", t.X }, { "ly", t.Y }, { "type", 1 } } };
			foreach (var n in m.Seed["neighbours"]?.AsArray() ?? new JsonArray())
				towns.Add(new Dictionary<string, object> { { "lx", t.X + J(n, "dx") }, { "ly", t.Y + J(n, "dy") }, { "type", 2 } });
			return Ok().With("server_tm", c.State.Now).With("reload_time", c.State.Now + 300).With("resource", Resource(c, m, t))
				.With("fields", fields).With("users", users.Values.Cast<object>().ToList()).With("alliances", new object[0])
				.With("friendly_message", "").With("inviolability_message", "")
				.With("march", new Dictionary<string, object> { { "sortie", new object[0] }, { "return", new object[0] }, { "reinforcement", new object[0] }, { "enemy", new object[0] }, { "ruins", new object[0] } })
				.With("task_sortie", Sorties(t)).With("sortie_count", 0).With("sortie_unit", 0).With("task_return", Returns(t)).With("return_unit", 0)
				.With("other_town_task", OtherTownTasks(m, t)).With("quest", new Dictionary<string, object>())
				.With("support", new Dictionary<string, object> { { "supports", new object[0] } }).With("skit", new Dictionary<string, object>())
				.With("bookmarks", t.Bookmarks.ToList())
				.With("base_build", BaseList(t, w => w.BuildTm)).With("base_remove", BaseList(t, w => w.RemoveTm)).With("land_remove", BaseList(t, w => w.LandTm))
				.With("simple_map", new Dictionary<string, object> { { "center_x", cx }, { "center_y", cy }, { "towns", towns }, { "towers", new object[0] } })
				.With("tutorial_mode", 0).With("tutorial_val", 0);
		}

		[Route("FieldMapDetail.do")]
		static Dictionary<string, object> FieldMapDetail(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Int("field_id");
			int fx = FieldX(fid), fy = FieldY(fid);
			if (fid <= 0 || fx < -1200 || fx > 1200 || fy < -1200 || fy > 1200) return Error(ErrTownBadArg, "no such field");
			var g = GenField(m, t, fx, fy);
			t.Fields.TryGetValue(fid, out var w);
			bool home = fid == t.FieldId, land = g.Own && !home;
			int built = w?.Fortresses ?? 0;
			var reply = Ok().With("field_name", g.Name.Length > 0 ? g.Name : "Field " + fx + "," + fy).With("type", g.Type)
				.With("sub_type", t.Cleared.Contains(fid) ? 0 : g.SubType).With("lev", g.Lev).With("vari", g.Vari).With("field_x", fx).With("field_y", fy)
				.With("fortress_max", land ? m.FortressMax : 0).With("fortress_remain", land ? m.FortressMax - built : 0)
				.With("is_sortie", g.Own ? 0 : 1).With("is_maneuver", g.Own ? 1 : 0).With("is_reinforcement", g.Town && !home ? 1 : 0)
				.With("is_fortress_build", land && built < m.FortressMax ? 1 : 0).With("is_fortress_destroy", land && built > 0 ? 1 : 0)
				.With("is_land_remove", land && !t.Cleared.Contains(fid) && g.SubType != 0 ? 1 : 0).With("is_town_operate", home ? 1 : 0)
				.With("is_now_fortress_build", w != null && w.BuildTm > 0 ? 1 : 0).With("is_now_fortress_destroy", w != null && w.RemoveTm > 0 ? 1 : 0)
				.With("is_now_land_remove", w != null && w.LandTm > 0 ? 1 : 0)
				.With("fortress_build_tm", w?.BuildTm ?? 0).With("fortress_destroy_tm", w?.RemoveTm ?? 0).With("land_remove_tm", w?.LandTm ?? 0)
				.With("fortress_build", Enumerable.Range(0, 5).Select(i => (object)new object[] { 6000 + i * 100, w != null && w.Type == i ? built : 0, land ? m.FortressMax : 0 }).ToList())
				.With("tiles", home ? t.Tiles.Select(x => (object)new Dictionary<string, object> {
					{ "x", x.X }, { "y", x.Y }, { "tile", x.Id }, { "lev", x.Lev }, { "uniq", x.Uniq }, { "t1", x.T1 }, { "t2", x.T2 }, { "item", x.Item } }).ToList() : new List<object>())
				.With("road", new Dictionary<string, object> { { "road_enable", home }, { "roads", new ulong[64] } })
				.With("areas", home ? t.Areas.Select(b => (int)b).ToArray() : new int[TownAreaCount])
				.With("town_x0", 4).With("town_x1", 59).With("town_y0", 12).With("town_y1", 51);
			var info = new Dictionary<string, object> { { "hp", 1000 * g.Lev }, { "hp_max", 1000 * g.Lev } };
			if (g.Own) info.With("user_id", c.Account.UserId).With("user_name", c.Account.Name).With("alliance_id", 0).With("alliance_name", "");
			else if (g.UserId != 0)
			{
				var n = (m.Seed["neighbours"]?.AsArray() ?? new JsonArray()).First(q => J(q, "user_id") == g.UserId);
				info.With("user_id", g.UserId).With("user_name", JS(n, "name")).With("alliance_id", 0).With("alliance_name", "");
			}
			return reply.With("land_info", info);
		}

		[Route("FieldBookmarkDelete.do")]
		static Dictionary<string, object> FieldBookmarkDelete(Call c)
		{
			var t = Town(c);
			int i = c.Int("index");
			if (i < 0 || i >= t.Bookmarks.Count) return Error(ErrTownBadArg, "no such bookmark");
			t.Bookmarks.RemoveAt(i);
			return Ok();
		}

		// A field added to the end of the player's bookmarks under a name.
		[Route("FieldBookmarkRegist.do")]
		static Dictionary<string, object> FieldBookmarkRegist(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Int("field_id"), fx = FieldX(fid), fy = FieldY(fid);
			if (fid <= 0 || fx < -1200 || fx > 1200 || fy < -1200 || fy > 1200) return Error(ErrTownBadArg, "no such field");
			if (t.Bookmarks.Any(b => (int)b["field_id"] == fid)) return Error(ErrTownCannot, "already bookmarked");
			t.Bookmarks.Add(new Dictionary<string, object> { { "field_id", fid }, { "x", fx }, { "y", fy }, { "level", GenField(m, t, fx, fy).Lev }, { "name", c.Str("name") } });
			return Ok();
		}

		// The units marching to a field (the player's sorties to it, or its units coming back to the player's town); no one else's.
		[Route("FieldUnitTaskView.do")]
		static Dictionary<string, object> FieldUnitTaskView(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Int("field_id");
			if (fid <= 0) return Error(ErrTownBadArg, "no such field");
			var g = GenField(m, t, FieldX(fid), FieldY(fid));
			var marching = fid == t.FieldId ? t.Returns : t.Sorties.Where(u => FieldIdOf(u.X, u.Y) == fid);
			var rows = marching.Select(u => (object)new Dictionary<string, object> { { "field_id", t.FieldId }, { "field_name", t.Name },
				{ "user_id", c.Account.UserId }, { "user_name", c.Account.Name }, { "al_name", "" }, { "time", u.Tm } }).ToList();
			return Ok().With("field_name", g.Name.Length > 0 ? g.Name : "Field " + FieldX(fid) + "," + FieldY(fid))
				.With("sortie_array", rows).With("reinforcement_sortie_array", new object[0])
				.With("reinforcement_array", new object[0]).With("enemy_array", new object[0]);
		}

		//================================================ fortresses and land on the player's fields

		static FieldWork OwnLand(Call c, TownMaster m, TownState t, int fid)
		{
			var g = GenField(m, t, FieldX(fid), FieldY(fid));
			if (fid <= 0 || !g.Own || fid == t.FieldId) throw new ApiError(ErrTownField, "not your land");
			if (!t.Fields.TryGetValue(fid, out var w)) t.Fields[fid] = w = new FieldWork();
			return w;
		}

		// Builds one fortress of type (0..4: tile 6000..6400) on the player's land; one kind a field, up to fortress_max.
		[Route("FortressBuild.do")]
		static Dictionary<string, object> FortressBuild(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Int("field_id"), type = c.Int("type");
			if (type < 0 || type > 4) return Error(ErrTownBadArg, "no such fortress");
			var w = OwnLand(c, m, t, fid);
			if (w.BuildTm > 0 || w.RemoveTm > 0 || w.LandTm > 0) return Error(ErrTownBusy, "work is already running here");
			if (w.Fortresses > 0 && w.Type != type) return Error(ErrTownCannot, "another kind of fortress stands here");
			if (w.Fortresses >= m.FortressMax) return Error(ErrTownMaxLevel, "no room for another fortress");
			if (!Pay(t, m.FortressCost[0], m.FortressCost[1], m.FortressCost[2])) return Error(ErrTownResources, "not enough resources");
			w.Type = type; w.Paid = m.FortressCost; w.BuildTm = c.State.Now + m.FortressTime;
			return Ok().With("tm", w.BuildTm);
		}

		[Route("FortressBuildCancel.do")]
		static Dictionary<string, object> FortressBuildCancel(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			var w = OwnLand(c, m, t, c.Int("field_id"));
			if (w.BuildTm == 0) return Error(ErrTownNoTask, "no fortress is being built");
			w.BuildTm = 0;
			int max = ShigenMax(m, t);
			t.Wood = Math.Min(max, t.Wood + w.Paid[0]); t.Stone = Math.Min(max, t.Stone + w.Paid[1]); t.Iron = Math.Min(max, t.Iron + w.Paid[2]);
			return Ok();
		}

		[Route("FortressRemove.do")]
		static Dictionary<string, object> FortressRemove(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			var w = OwnLand(c, m, t, c.Int("field_id"));
			if (w.Fortresses == 0) return Error(ErrTownNoTask, "no fortress stands here");
			if (w.BuildTm > 0 || w.RemoveTm > 0 || w.LandTm > 0) return Error(ErrTownBusy, "work is already running here");
			w.RemoveTm = c.State.Now + m.FortressTime / 2;
			return Ok().With("tm", w.RemoveTm);
		}

		[Route("FortressRemoveCancel.do")]
		static Dictionary<string, object> FortressRemoveCancel(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			var w = OwnLand(c, m, t, c.Int("field_id"));
			if (w.RemoveTm == 0) return Error(ErrTownNoTask, "no fortress is being removed");
			w.RemoveTm = 0;
			return Ok();
		}

		// Clears the land's terrain (sub_type becomes 0 when it ends).
		[Route("LandRemove.do")]
		static Dictionary<string, object> LandRemove(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int fid = c.Int("field_id");
			var w = OwnLand(c, m, t, fid);
			if (t.Cleared.Contains(fid) || GenField(m, t, FieldX(fid), FieldY(fid)).SubType == 0) return Error(ErrTownCannot, "nothing to clear");
			if (w.BuildTm > 0 || w.RemoveTm > 0 || w.LandTm > 0) return Error(ErrTownBusy, "work is already running here");
			w.LandTm = c.State.Now + m.LandRemoveTime;
			return Ok().With("tm", w.LandTm);
		}

		[Route("LandRemoveCancel.do")]
		static Dictionary<string, object> LandRemoveCancel(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			var w = OwnLand(c, m, t, c.Int("field_id"));
			if (w.LandTm == 0) return Error(ErrTownNoTask, "no clearing is running");
			w.LandTm = 0;
			return Ok();
		}

		//================================================ the castle's area (area select)

		/// <summary>The start steps around the area select.</summary>
		const int StartSeqAreaSelect = 3, StartSeqJobSelect = 4;

		// The areas a castle can stand in are the alliances' regions (AllianceNationRegionList.do lists them).
		static JsonObject AreaOf(Call c, int area)
		{
			var r = AlW(c).Regions.FirstOrDefault(x => J(x, "id") == area);
			if (r == null) throw new ApiError(ErrTownBadArg, "no such area");
			return r;
		}

		// A new player's castle is built in the area chosen (start step: area select), at that area's place: its town,
		// which the client asks for after the title (Town.do with no field yet) from then on. The next step is the job
		// select. A player whose castle already stands is refused (the client goes back to the title).
		[Route("CastleBuildAreaSelect.do")]
		static Dictionary<string, object> CastleBuildAreaSelect(Call c)
		{
			var a = c.Account;
			if (a.StartSeq != StartSeqAreaSelect) return Error(ErrTownCannot, "not at the area select");
			int area = c.Int("area");
			AreaOf(c, area);
			if (a.Parts.ContainsKey("town")) return Error(ErrTownCannot, "your castle is already built");
			Town(c, area);
			a.StartSeq = StartSeqJobSelect;
			return Ok();
		}

		// Leaving the alliance for the area chosen (alliance management's leave): only where the castle stands, so the
		// town stays as it is, and the client, going back to it, asks for the field it knows. The player is no longer in
		// the alliance. Another area is refused (the client goes back to the alliance's management).
		[Route("AllianceBreakaway.do")]
		static Dictionary<string, object> AllianceBreakaway(Call c)
		{
			var t = Town(c);
			var r = AreaOf(c, c.Int("area"));
			if (J(r, "id") != t.Area) return Error(ErrTownOtherArea, "your castle does not stand in " + JS(r, "name"));
			AlW(c).MoveUser(AlMe(c), 0);
			return Ok();
		}

		//================================================ feeds

		// "send" (shared) and "del" (dismissed) feed ids leave the town's feed list. A repeated field comes joined with commas.
		[Route("SendFeed.do")]
		static Dictionary<string, object> SendFeed(Call c)
		{
			var t = Town(c);
			foreach (var key in new[] { "send", "del" })
			{
				if (!c.Form.ContainsKey(key)) continue;
				foreach (var s in c.Str(key).Split(','))
					if (long.TryParse(s, out long id)) t.Feeds.RemoveAll(f => (long)f["uniq_id"] == id);
			}
			return Ok();
		}

		//================================================ monsters for marching

		// The units that can march (MonsterView.do, the full form, is the unit edit's: Api.UnitEdit.cs).
		static Dictionary<string, object> MonsterViewReply(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			int to = c.Int("to_field_id");
			var units = (m.Seed["units"]?.AsArray() ?? new JsonArray()).Select((u, i) => (object)new Dictionary<string, object> {
				{ "unit_idx", i }, { "commander_id", J(u, "commander_id") }, { "monsters", (u["monsters"]?.AsArray() ?? new JsonArray()).Select(x => (int)x).ToArray() },
				{ "is_sortie", 0 }, { "field_id", t.FieldId } }).ToList();
			var reply = Ok().With("to_field_id", to).With("from_field_id", t.FieldId).With("reinforcement", c.Int("reinforcement"))
				.With("monster_lair", c.Int("monster_lair")).With("units", units).With("sortie_unit", units.Count);
			return reply;
		}

		[Route("MonsterViewMini.do")]
		static Dictionary<string, object> MonsterViewMini(Call c) { return MonsterViewReply(c); }
	}
}
