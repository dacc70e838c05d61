// Stand-in for the game's server: the arena (top, prizes, unit entry, the duel lists of each mode and
// their battles), the battle reports (lists, read marks, battle detail with its AnimLog script) and the
// rankings. Every answer is computed from the form and the state: the arena players are the accounts
// (each with its own arena data) and the seeded rivals; a battle is fought turn by turn between the two
// teams, changes the players' points and adds a report that the report lists and ReportBattleDetail then show;
// the point shops exchange those points for goods, which go to the present box.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using D = System.Collections.Generic.Dictionary<string, object>;

namespace GameServer
{
	public static partial class Api
	{
		// Error codes of the arena (10000+: the client shows them and carries on).
		/// <summary>The player has no unit entered for that arena mode.</summary>
		public const int ErrArenaNotRegistered = 10101;
		/// <summary>No tries left today (or no attacks left on that boss).</summary>
		public const int ErrArenaNoTries = 10102;
		/// <summary>A battle paid with CP: CP is never spent here.</summary>
		public const int ErrArenaNotEnoughCp = 10103;
		/// <summary>The opponent (user id or free duel code) is unknown, is the player, or is not entered.</summary>
		public const int ErrArenaNoOpponent = 10104;
		/// <summary>The raid / debris boss or the trial is unknown or already beaten.</summary>
		public const int ErrArenaNoBoss = 10105;
		/// <summary>The mode is closed.</summary>
		public const int ErrArenaClosed = 10106;
		/// <summary>No prize of that index.</summary>
		public const int ErrArenaNoPrize = 10107;
		/// <summary>The report is unknown or not the player's.</summary>
		public const int ErrReportNotFound = 10108;
		/// <summary>No goods of that id in the shop, or none left of them for the player.</summary>
		public const int ErrArenaShopNoGoods = 10109;
		/// <summary>The player's points (keys, medals) do not cover the goods.</summary>
		public const int ErrArenaShopShort = 10110;

		// Report types (SIM_Report.type) of the battles fought here, as the client names them.
		const int ArenaTypeRank = 29, ArenaTypeEvent = 31, ArenaTypeFree = 33, ArenaTypeRaid = 19, ArenaTypeDebris = 14;
		/// <summary>Trial battles: the client names no type for them (a guess).</summary>
		const int ArenaTypeExam = 17;
		static readonly int[] ArenaReportTypes = { ArenaTypeRank, ArenaTypeEvent, ArenaTypeFree, ArenaTypeRaid, ArenaTypeDebris, ArenaTypeExam };
		// Regulation ids the client sends (ArenaUnitWindowScript.s_ModeRegulation).
		const int RegEvent = 0, RegFree = 2, RegRank = 10, RegTrial = 98, RegDebris = 99, RegRaid = 100;
		const int ArenaPageSize = 10;

		//============================================================ state

		sealed class ArenaMon
		{
			public long UniqId; public int Id; public int Level; public int Hc; public int Attack; public int Defense; public int Pos;
			public ArenaMon Copy() { return (ArenaMon)MemberwiseClone(); }
		}

		sealed class ArenaTeam
		{
			public long CommanderUniq; public int CommanderId; public string CommanderName = string.Empty; public int CommanderLevel = 1;
			public List<ArenaMon> Mons = new List<ArenaMon>();
		}

		sealed class ArenaEntry { public int FieldId; public int UnitNo; }

		sealed class ArenaPlayer
		{
			public int UserId; public string Name = string.Empty; public bool IsRival;
			public int Nation; public int AllianceId; public string AllianceName = string.Empty;
			public string Code = string.Empty;
			public List<ArenaTeam> Teams = new List<ArenaTeam>();
			public readonly Dictionary<int, ArenaEntry> Entries = new Dictionary<int, ArenaEntry>();
			public int RankScore, RankBest, RankLastWeek, DuelPoint, DuelPointLast, Streak, WinMax, FreeScore;
			public int RaidPoint, RaidPointTotal, RaidDamage, DebrisPoint, ExamRank;
			/// <summary>Battles fought today in each mode (rank, duel, free, exam, raid, debris) and the day they count for.</summary>
			public readonly Dictionary<string, int> Used = new Dictionary<string, int>();
			public long UsedDay;
			/// <summary>The last result against each opponent (user id or trial id): 1 win, 2 loss, 3 draw.</summary>
			public readonly Dictionary<long, int> LastResult = new Dictionary<long, int>();
			public long LastBattle;
			/// <summary>Medals held (the profile's "coin"), and the points each shop has taken and the goods bought there ("shop:goods_id").</summary>
			public int Coin;
			public readonly Dictionary<string, int> Spent = new Dictionary<string, int>();
			public readonly Dictionary<string, int> Bought = new Dictionary<string, int>();

			public ArenaTeam Team(int regulation)
			{
				if (Teams.Count == 0) return null;
				if (IsRival) return Teams[0];
				return Entries.TryGetValue(regulation, out var e) ? Teams[((e.UnitNo % Teams.Count) + Teams.Count) % Teams.Count] : null;
			}
			public bool Entered(int regulation) { return Team(regulation) != null; }
		}

		sealed class ArenaBoss
		{
			public long UniqId; public int BossId; public string Name = string.Empty; public int Level; public int Type;
			public int Hp; public int HpMax; public int Attack; public int Defense; public string Discoverer = string.Empty;
			public string Feature = string.Empty; public long TimeLimit; public int X; public int Y; public int AtkMax;
			public readonly Dictionary<int, int> Damage = new Dictionary<int, int>();
			public readonly Dictionary<int, int> Attacks = new Dictionary<int, int>();
		}

		sealed class ArenaExam
		{
			public long UniqId; public int Level; public string ExamName = string.Empty; public string Text = string.Empty;
			public string Advice = string.Empty; public string[] Prize = new string[0]; public ArenaTeam Team;
		}

		sealed class ArenaSide
		{
			public int UserId; public string Name = string.Empty; public int AllianceId; public string AllianceName = string.Empty;
			public string FieldName = string.Empty; public int Lx; public int Ly;
			public int CommanderId; public string CommanderName = string.Empty; public int CommanderLevel;
			public readonly List<ArenaMon> Before = new List<ArenaMon>();
			public readonly List<int> HcAfter = new List<int>();
		}

		sealed class ArenaReport
		{
			public int Id; public int Type; public long Timestamp; public ArenaSide Atk; public ArenaSide Def;
			public int AtkWin; public int Draw; public string Caption = string.Empty; public string Text = string.Empty;
			public string Script = string.Empty; public string Result = string.Empty; public string Telop = string.Empty;
			public readonly HashSet<int> ReadBy = new HashSet<int>();
			public bool Sees(int uid) { return Atk.UserId == uid || Def.UserId == uid; }
		}

		sealed class ArenaWorld
		{
			public JsonNode Seed;
			public readonly List<ArenaPlayer> Rivals = new List<ArenaPlayer>();
			public readonly List<ArenaBoss> Raid = new List<ArenaBoss>();
			public readonly List<ArenaBoss> Debris = new List<ArenaBoss>();
			public readonly List<ArenaExam> Exams = new List<ArenaExam>();
			/// <summary>Every report, newest last.</summary>
			public readonly List<ArenaReport> Reports = new List<ArenaReport>();
			public int NextReportId = 1;
			public int RaidRound, DebrisRound;
		}

		//============================================================ seed and lookup

		static int ArenaInt(JsonNode n, string key, int def)
		{
			try { var v = n?[key]; if (v == null) return def; return v.GetValueKind() == System.Text.Json.JsonValueKind.True ? 1 : v.GetValueKind() == System.Text.Json.JsonValueKind.False ? 0 : (int)v; }
			catch (Exception) { return def; }
		}
		static string ArenaStr(JsonNode n, string key, string def) { try { return (string)n?[key] ?? def; } catch (Exception) { return def; } }
		static IEnumerable<JsonNode> ArenaArr(JsonNode n, string key) { return (n?[key] as JsonArray ?? new JsonArray()).Where(x => x != null); }

		static ArenaTeam ArenaTeamFrom(JsonNode t, long uniqBase)
		{
			var team = new ArenaTeam();
			if (t == null) return team;
			team.CommanderUniq = uniqBase;
			team.CommanderId = ArenaInt(t, "commander_id", 1);
			team.CommanderName = ArenaStr(t, "commander_name", "Commander");
			team.CommanderLevel = ArenaInt(t, "commander_level", 1);
			int k = 1;
			foreach (var m in ArenaArr(t, "monsters"))
				team.Mons.Add(new ArenaMon
				{
					UniqId = uniqBase + k++, Id = ArenaInt(m, "id", 1), Level = ArenaInt(m, "level", 1), Hc = ArenaInt(m, "hc", 100),
					Attack = ArenaInt(m, "attack", 100), Defense = ArenaInt(m, "defense", 100), Pos = ArenaInt(m, "pos", 1),
				});
			return team;
		}

		static ArenaBoss ArenaBossFrom(JsonNode b, int round)
		{
			int hp = ArenaInt(b, "hp", 1000) * (1 + round);
			return new ArenaBoss
			{
				UniqId = ArenaInt(b, "uniq_id", 1) + round * 1000L, BossId = ArenaInt(b, "boss_id", 1), Name = ArenaStr(b, "boss_name", "Boss"),
				Level = ArenaInt(b, "level", 1) + round, Type = ArenaInt(b, "type", 0), Hp = hp, HpMax = hp,
				Attack = ArenaInt(b, "attack", 150) * (1 + round), Defense = ArenaInt(b, "defense", 100), Discoverer = ArenaStr(b, "discovery_user", string.Empty),
				Feature = ArenaStr(b, "feature", string.Empty), X = ArenaInt(b, "x", 0), Y = ArenaInt(b, "y", 0), AtkMax = ArenaInt(b, "atk_num_all", 5),
				TimeLimit = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ArenaInt(b, "time_limit_sec", 86400),
			};
		}

		static ArenaWorld ArenaWorldOf(State s)
		{
			return s.Part("arena", seed =>
			{
				var w = new ArenaWorld { Seed = seed };
				foreach (var r in ArenaArr(seed, "rivals"))
				{
					int uid = ArenaInt(r, "user_id", 0);
					var p = new ArenaPlayer
					{
						UserId = uid, Name = ArenaStr(r, "name", "Rival"), IsRival = true, Nation = ArenaInt(r, "nation", 0),
						AllianceId = ArenaInt(r, "alliance_id", 0), AllianceName = ArenaStr(r, "alliance_name", string.Empty),
						Code = ArenaStr(r, "code", "R" + uid), RankScore = ArenaInt(r, "rank_score", 0), RankLastWeek = ArenaInt(r, "rank_score_last", 0),
						DuelPoint = ArenaInt(r, "duel_point", 0), DuelPointLast = ArenaInt(r, "duel_point_last", 0), WinMax = ArenaInt(r, "win_max", 0),
						FreeScore = ArenaInt(r, "free_score", 0), RaidPointTotal = ArenaInt(r, "raid_point", 0), RaidDamage = ArenaInt(r, "raid_damage", 0),
					};
					p.RankBest = p.RankScore;
					p.Teams.Add(ArenaTeamFrom(r["team"], uid * 1000L));
					w.Rivals.Add(p);
				}
				foreach (var b in ArenaArr(seed, "raid_bosses")) w.Raid.Add(ArenaBossFrom(b, 0));
				foreach (var b in ArenaArr(seed, "debris_bosses")) w.Debris.Add(ArenaBossFrom(b, 0));
				foreach (var e in ArenaArr(seed, "exams"))
					w.Exams.Add(new ArenaExam
					{
						UniqId = ArenaInt(e, "uniq_id", 1), Level = ArenaInt(e, "level", 1), ExamName = ArenaStr(e, "exam_name", "Trial"),
						Text = ArenaStr(e, "text", string.Empty), Advice = ArenaStr(e, "advice", string.Empty),
						Prize = ArenaArr(e, "prize").Select(x => (string)x).ToArray(), Team = ArenaTeamFrom(e["team"], 900000L + ArenaInt(e, "uniq_id", 1) * 100),
					});
				return w;
			});
		}

		static ArenaPlayer ArenaPlayerOf(State s, Account a)
		{
			var w = ArenaWorldOf(s);
			var p = a.Part("arena", () =>
			{
				var prof = ArenaArr(w.Seed, "profiles").FirstOrDefault(x => ArenaInt(x, "user_id", 0) == a.UserId);
				var np = new ArenaPlayer
				{
					UserId = a.UserId, Nation = ArenaInt(prof, "nation", 0), AllianceId = ArenaInt(prof, "alliance_id", 0),
					AllianceName = ArenaStr(prof, "alliance_name", string.Empty), Code = "P" + (a.UserId * 7919 % 100000).ToString("D5"),
					Coin = ArenaInt(prof, "coin", 0),
				};
				int k = 0;
				foreach (var t in ArenaArr(w.Seed, "teams")) np.Teams.Add(ArenaTeamFrom(t, a.UserId * 1000L + k++ * 100));
				foreach (var r in ArenaArr(prof, "entries")) np.Entries[(int)r] = new ArenaEntry();
				return np;
			});
			p.Name = a.Name.Length > 0 ? a.Name : "Player" + a.UserId;
			AlArenaAlliance(s, p);
			long day = s.Now / 86400;
			if (p.UsedDay != day) { p.UsedDay = day; p.Used.Clear(); }
			return p;
		}

		static List<ArenaPlayer> ArenaPlayers(State s)
		{
			var list = s.Accounts.Select(a => ArenaPlayerOf(s, a)).ToList();
			foreach (var r in ArenaWorldOf(s).Rivals) AlArenaAlliance(s, r);
			list.AddRange(ArenaWorldOf(s).Rivals);
			return list;
		}

		static ArenaPlayer ArenaFind(State s, int uid) { return ArenaPlayers(s).FirstOrDefault(p => p.UserId == uid); }

		// The mode blocks of the seed: is_open, free_num (tries a day), info.
		static JsonNode ArenaMode(State s, string mode) { return ArenaWorldOf(s).Seed?["modes"]?[mode]; }
		static int ArenaRemain(State s, ArenaPlayer p, string mode)
		{
			return Math.Max(0, ArenaInt(ArenaMode(s, mode), "free_num", 5) - (p.Used.TryGetValue(mode, out var u) ? u : 0));
		}
		static bool ArenaOpen(State s, string mode) { return ArenaInt(ArenaMode(s, mode), "is_open", 1) != 0; }
		static int ArenaCpCost(State s) { return ArenaInt(ArenaWorldOf(s).Seed, "cp_cost", 10); }

		/// <summary>Time to the next daily reset (UTC midnight) as HH:MM:SS.</summary>
		static string ArenaRecoverTm(State s)
		{
			long left = 86400 - s.Now % 86400;
			return string.Format("{0:D2}:{1:D2}:{2:D2}", left / 3600, left / 60 % 60, left % 60);
		}

		static string ArenaRankName(State s, int score)
		{
			string name = "-";
			foreach (var r in ArenaArr(ArenaWorldOf(s).Seed, "ranks"))
				if (score >= ArenaInt(r, "score", 0)) name = ArenaStr(r, "name", name);
			return name;
		}

		static int ArenaPosition(List<ArenaPlayer> ordered, int uid) { return ordered.FindIndex(p => p.UserId == uid) + 1; }

		//============================================================ battle

		static ArenaSide ArenaSideOf(ArenaPlayer p, ArenaTeam t, string field)
		{
			var side = new ArenaSide
			{
				UserId = p.UserId, Name = p.Name, AllianceId = p.AllianceId, AllianceName = p.AllianceName, FieldName = field,
				CommanderId = t.CommanderId, CommanderName = t.CommanderName, CommanderLevel = t.CommanderLevel,
			};
			foreach (var m in t.Mons.Take(6)) side.Before.Add(m.Copy());
			return side;
		}

		static ArenaSide ArenaBossSide(ArenaBoss b, string field)
		{
			var side = new ArenaSide { UserId = 0, Name = b.Name, FieldName = field, Lx = b.X, Ly = b.Y, CommanderName = b.Name };
			side.Before.Add(new ArenaMon { UniqId = b.UniqId, Id = b.BossId, Level = b.Level, Hc = b.Hp, Attack = b.Attack, Defense = b.Defense, Pos = 1 << 1 });
			return side;
		}

		/// <summary>
		/// Fights the two sides for up to five turns: in each turn every living monster, attacker and
		/// defender in turn by slot, strikes the first living enemy; the troops it kills come from its
		/// troops, its attack and the target's defence. Writes the AnimLog script (C-SMN, TURN, M-SMN,
		/// M-DMG, M-KILL, BTL_END) and stores the report. The attacker wins when the defence has no
		/// troops left, or holds more troops after the last turn; equal troops are a draw.
		/// </summary>
		static ArenaReport ArenaFight(State s, int type, ArenaSide atk, ArenaSide def, string caption)
		{
			var w = ArenaWorldOf(s);
			var rep = new ArenaReport { Id = w.NextReportId++, Type = type, Timestamp = s.Now * 1000, Atk = atk, Def = def, Caption = caption };
			var hc = new[] { atk.Before.Select(m => m.Hc).ToArray(), def.Before.Select(m => m.Hc).ToArray() };
			var sides = new[] { atk, def };
			var rnd = new Random(rep.Id * 7919 + atk.UserId * 31 + def.UserId);
			var sb = new StringBuilder();
			sb.Append("STRING ").Append(atk.Name.Replace(' ', '_')).Append(" VS ").Append(def.Name.Replace(' ', '_')).Append('\n');
			for (int sd = 0; sd < 2; sd++)
				if (sides[sd].CommanderId > 0) sb.Append("C-SMN ").Append(sides[sd].CommanderId).Append(' ').Append(sd).Append('\n');
			for (int turn = 1; turn <= 5 && hc[0].Sum() > 0 && hc[1].Sum() > 0; turn++)
			{
				sb.Append("TURN 0 ").Append(turn).Append('\n');
				int slots = Math.Max(hc[0].Length, hc[1].Length);
				for (int i = 0; i < slots; i++)
					for (int sd = 0; sd < 2; sd++)
					{
						int foe = 1 - sd;
						if (i >= hc[sd].Length || hc[sd][i] <= 0) continue;
						int t = Array.FindIndex(hc[foe], x => x > 0);
						if (t < 0) continue;
						var me = sides[sd].Before[i]; var tg = sides[foe].Before[t];
						int dmg = Math.Max(1, (int)((long)hc[sd][i] * me.Attack / Math.Max(1, me.Attack + tg.Defense) / 2 * (90 + rnd.Next(21)) / 100));
						hc[foe][t] = Math.Max(0, hc[foe][t] - dmg);
						sb.Append("M-SMN ").Append(me.Id).Append(' ').Append(sd).Append(' ').Append(me.Pos).Append(' ').Append(hc[sd][i]).Append('\n');
						sb.Append("M-DMG ").Append(tg.Id).Append(' ').Append(foe).Append(' ').Append(tg.Pos).Append(' ').Append(dmg)
							.Append(' ').Append(hc[foe][t]).Append(" 100 0\n");
						if (hc[foe][t] == 0) sb.Append("M-KILL ").Append(tg.Id).Append(' ').Append(foe).Append(' ').Append(tg.Pos).Append('\n');
					}
				sb.Append("TURN 1 ").Append(turn).Append('\n');
			}
			int a = hc[0].Sum(), d = hc[1].Sum();
			rep.AtkWin = (d == 0 && a > 0) || a > d ? 1 : 0;
			rep.Draw = a == d ? 1 : 0;
			sb.Append("BTL_END ").Append(rep.Draw == 1 ? 2 : rep.AtkWin == 1 ? 0 : 1).Append('\n');
			atk.HcAfter.AddRange(hc[0]); def.HcAfter.AddRange(hc[1]);
			rep.Script = sb.ToString();
			string winner = rep.Draw == 1 ? "Draw" : (rep.AtkWin == 1 ? atk.Name : def.Name) + " wins";
			rep.Text = atk.Name + " vs " + def.Name + ": " + winner;
			rep.Result = "STRING " + rep.Text + "\nSTRING Troops left " + a + " : " + d + "\n";
			w.Reports.Add(rep);
			return rep;
		}

		static int ArenaResultFor(ArenaReport r, int uid)
		{
			if (r.Draw == 1) return 3;
			bool won = r.Atk.UserId == uid ? r.AtkWin == 1 : r.AtkWin == 0;
			return won ? 1 : 2;
		}

		static D ArenaBattleReply(ArenaReport r, int uid, params string[] telop)
		{
			r.Telop = string.Join("\n", telop);
			return Ok().With("report", ArenaReportJson(r, uid)).With("telop", new D { { "telop", telop } });
		}

		static void ArenaUse(ArenaPlayer p, string mode, State s)
		{
			p.Used[mode] = (p.Used.TryGetValue(mode, out var u) ? u : 0) + 1;
			p.LastBattle = s.Now;
		}

		/// <summary>The checks every duel makes: open, no CP, entered, a try left, an entered opponent who is not the player.</summary>
		static D ArenaDuelCheck(Call c, string mode, int regulation, ArenaPlayer me, ArenaPlayer foe)
		{
			if (!ArenaOpen(c.State, mode)) return Error(ErrArenaClosed, "this arena is closed");
			if (c.Int("cp_flag") != 0) return Error(ErrArenaNotEnoughCp, "not enough CP");
			if (!me.Entered(regulation)) return Error(ErrArenaNotRegistered, "enter a unit first");
			if (ArenaRemain(c.State, me, mode) <= 0) return Error(ErrArenaNoTries, "no tries left today");
			if (foe == null || foe.UserId == me.UserId || !foe.Entered(regulation)) return Error(ErrArenaNoOpponent, "no such opponent");
			return null;
		}

		//============================================================ JSON shapes

		static D ArenaPlayerJson(ArenaSide s)
		{
			return new D { { "user_id", s.UserId }, { "user_name", s.Name }, { "alliance_id", s.AllianceId }, { "alliance_name", s.AllianceName },
				{ "field_name", s.FieldName }, { "lx", s.Lx }, { "ly", s.Ly } };
		}

		static D ArenaReportJson(ArenaReport r, int uid)
		{
			return new D
			{
				{ "report_id", r.Id }, { "type", r.Type }, { "sub_type", 0 }, { "open_flg", r.ReadBy.Contains(uid) ? 1 : 0 }, { "timestamp", r.Timestamp },
				{ "battle", new D { { "attack", ArenaPlayerJson(r.Atk) }, { "defense", ArenaPlayerJson(r.Def) }, { "battle_result", r.AtkWin },
					{ "battle_draw", r.Draw }, { "caption", r.Caption }, { "string", r.Text } } },
			};
		}

		static D ArenaMonsterJson(ArenaMon m)
		{
			return new D
			{
				{ "m_id", m.Id }, { "uniqData", new D { { "u_id", m.UniqId }, { "level", m.Level }, { "hc", m.Hc }, { "hc_max", m.Hc } } },
				{ "attack_m1000", m.Attack * 1000 }, { "defense_m1000", m.Defense * 1000 },
			};
		}

		//============================================================ arena top

		[Route("Arena.do")]
		static D ArenaTop(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var w = ArenaWorldOf(c.State);
			D Mode(string m)
			{
				var n = ArenaMode(c.State, m);
				return new D { { "is_open", ArenaOpen(c.State, m) ? 1 : 0 }, { "free_num", ArenaRemain(c.State, me, m) }, { "info", ArenaStr(n, "info", string.Empty) } };
			}
			var exam = Mode("exam"); exam["event"] = ArenaInt(ArenaMode(c.State, "exam"), "event", 0);
			var debris = Mode("debris"); debris["has_debris"] = w.Debris.Any(b => b.Hp > 0) ? 1 : 0;
			return Ok().With("is_ngz", ArenaInt(w.Seed, "is_ngz", 0)).With("info", ArenaStr(w.Seed, "info", string.Empty))
				.With("rank_info", Mode("rank")).With("duel_info", Mode("duel")).With("free_info", Mode("free"))
				.With("exam_info", exam).With("raid_info", Mode("raid")).With("debris_info", debris)
				.With("debris_list", ArenaDebrisList(w));
		}

		static List<object> ArenaDebrisList(ArenaWorld w)
		{
			return w.Debris.Where(b => b.Hp > 0).Select(b => (object)new D { { "x", b.X }, { "y", b.Y }, { "name", b.Discoverer },
				{ "monster_name", b.Name }, { "level", b.Level.ToString() } }).ToList();
		}

		// The prize text of entry idx; [RANK] and [POINT] become the player's place and points in the rank match.
		[Route("ArenaPrize.do")]
		static D ArenaPrize(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var prizes = ArenaArr(ArenaWorldOf(c.State).Seed, "prizes").ToList();
			int idx = c.Int("idx");
			if (idx < 0 || idx >= prizes.Count) return Error(ErrArenaNoPrize, "no such prize");
			var order = ArenaPlayers(c.State).Where(p => p.Entered(RegRank)).OrderByDescending(p => p.RankScore).ToList();
			int pos = ArenaPosition(order, me.UserId);
			string msg = ArenaStr(prizes[idx], "msg", string.Empty).Replace("[RANK]", pos > 0 ? pos.ToString() : "-").Replace("[POINT]", me.RankScore.ToString());
			return Ok().With("title", ArenaStr(prizes[idx], "title", string.Empty)).With("desc", ArenaStr(prizes[idx], "desc", string.Empty)).With("msg", msg);
		}

		// The unit entered for a regulation, with its cards; the free duel also gives the player's code.
		[Route("ArenaDuelEntry.do")]
		static D ArenaDuelEntry(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			int reg = c.Int("regulation_id");
			var team = me.Team(reg);
			me.Entries.TryGetValue(reg, out var entry);
			var monsters = new List<object>(); var commanders = new List<object>(); var units = new List<object>();
			if (team != null)
			{
				foreach (var m in team.Mons) monsters.Add(ArenaMonsterJson(m));
				commanders.Add(new D { { "c_id", team.CommanderId }, { "name", team.CommanderName },
					{ "uniqData", new D { { "u_id", team.CommanderUniq }, { "level", team.CommanderLevel } } } });
				units.Add(new D
				{
					{ "commander", new D { { "uniq_id", team.CommanderUniq }, { "posmask", 0 } } },
					{ "monsters", team.Mons.Select(m => (object)new D { { "uniq_id", m.UniqId }, { "posmask", m.Pos } }).ToList() },
					{ "deck_idx", entry?.UnitNo ?? 0 }, { "field_id", entry?.FieldId ?? 0 },
				});
			}
			string regName = ArenaStr(ArenaWorldOf(c.State).Seed?["regulations"], reg.ToString(), "Regulation " + reg);
			return Ok().With("win_max", me.WinMax).With("field_id", entry?.FieldId ?? 0).With("regulation", regName)
				.With("code", reg == RegFree && team != null ? me.Code : string.Empty)
				.With("monsters", monsters).With("commanders", commanders).With("units", units);
		}

		// Enters unit unit_no (from field field_id) for the regulation; it then fights in that mode.
		[Route("ArenaUnitEntry.do")]
		static D ArenaUnitEntry(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			if (me.Teams.Count == 0) return Error(ErrArenaNotRegistered, "no unit to enter");
			me.Entries[c.Int("regulation_id")] = new ArenaEntry { FieldId = c.Int("field_id"), UnitNo = c.Int("unit_no") };
			return Ok();
		}

		//============================================================ duel lists

		static D ArenaPaged(Call c, List<ArenaPlayer> order, int myPos, out List<ArenaPlayer> rows)
		{
			int pageMax = Math.Max(1, (order.Count + ArenaPageSize - 1) / ArenaPageSize);
			int page = c.Int("page");
			if (page <= 0) page = myPos > 0 ? (myPos - 1) / ArenaPageSize + 1 : 1;
			page = Math.Min(page, pageMax);
			rows = order.Skip((page - 1) * ArenaPageSize).Take(ArenaPageSize).ToList();
			return Ok().With("page", page).With("page_max", pageMax).With("server_tm", c.State.Now);
		}

		// Rank match: the ten entered players around the player by rank points.
		[Route("RankArenaDuelList.do")]
		static D RankArenaDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var order = ArenaPlayers(c.State).Where(p => p.Entered(RegRank)).OrderByDescending(p => p.RankScore).ThenBy(p => p.UserId).ToList();
			int pos = ArenaPosition(order, me.UserId);
			int start = Math.Max(0, Math.Min(pos - 1 - ArenaPageSize / 2, order.Count - ArenaPageSize));
			bool entered = me.Entered(RegRank);
			var rows = order.Skip(start).Take(ArenaPageSize).Select((p, i) => (object)new D
			{
				{ "user_id", p.UserId }, { "commander_id", p.Team(RegRank)?.CommanderId ?? 0 },
				{ "is_duel", p.UserId == me.UserId ? -1 : entered ? 1 : 0 }, { "rank_num", start + i + 1 }, { "score", p.RankScore },
				{ "rank_msg", ArenaRankName(c.State, p.RankScore) },
			}).ToList();
			return Ok().With("is_regist", entered ? 1 : 0).With("remain", ArenaRemain(c.State, me, "rank")).With("recover_tm", ArenaRecoverTm(c.State))
				.With("duel_monsters", rows).With("point", me.RankScore).With("cp_cost", ArenaCpCost(c.State)).With("cp", 0)
				.With("rank", ArenaRankName(c.State, me.RankScore))
				.With("entry_msg", entered ? "Entered. Place " + pos + " of " + order.Count + "." : "Enter a unit to take part.")
				.With("is_interval_msg", 0).With("interval_msg", string.Empty);
		}

		// Event duel: the entered players by duel points, a page at a time, with the last result against each; the
		// player's own place is given apart, and the list holds the opponents only (each row is a duel).
		[Route("ArenaDuelList.do")]
		static D ArenaDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var order = ArenaPlayers(c.State).Where(p => p.Entered(RegEvent)).OrderByDescending(p => p.DuelPoint).ThenBy(p => p.UserId).ToList();
			int pos = ArenaPosition(order, me.UserId);
			var others = order.Where(p => p.UserId != me.UserId).ToList();
			var reply = ArenaPaged(c, others, Math.Min(pos, others.Count), out var rows);
			var list = rows.Select(p => (object)new D
			{
				{ "user_id", p.UserId }, { "commander_id", p.Team(RegEvent)?.CommanderId ?? 0 },
				{ "result", me.LastResult.TryGetValue(p.UserId, out var r) ? r : 0 },
				{ "rank", p.DuelPoint > p.DuelPointLast ? 2 : p.DuelPoint < p.DuelPointLast ? 0 : 1 },
				{ "rank_num", ArenaPosition(order, p.UserId) }, { "custom1", p.DuelPoint + " pt" },
				{ "custom2", p.Streak > 1 ? p.Streak + " wins in a row" : string.Empty },
			}).ToList();
			var mode = ArenaMode(c.State, "duel");
			return reply.With("is_regist", me.Entered(RegEvent) ? 1 : 0).With("remain", ArenaRemain(c.State, me, "duel"))
				.With("recover_tm", ArenaRecoverTm(c.State)).With("duel_monsters", list).With("reload_tm", me.LastBattle)
				.With("is_custom", 1).With("rank", pos).With("win_max", me.WinMax).With("cp_cost", ArenaCpCost(c.State))
				.With("cp_remain", 0).With("cp", 0).With("title1", ArenaStr(mode, "title1", "Event duel")).With("title2", ArenaStr(mode, "title2", me.DuelPoint + " pt"));
		}

		// Free duel: the entered players by free duel score, a page at a time.
		[Route("CommonArenaDuelList.do")]
		static D CommonArenaDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var order = ArenaPlayers(c.State).Where(p => p.Entered(RegFree)).OrderByDescending(p => p.FreeScore).ThenBy(p => p.UserId).ToList();
			int pos = ArenaPosition(order, me.UserId);
			var reply = ArenaPaged(c, order, pos, out var rows);
			var list = rows.Select(p => (object)new D { { "user_id", p.UserId }, { "commander_id", p.Team(RegFree)?.CommanderId ?? 0 },
				{ "score", p.FreeScore }, { "rank", ArenaPosition(order, p.UserId).ToString() } }).ToList();
			return reply.With("is_regist", me.Entered(RegFree) ? 1 : 0).With("remain", ArenaRemain(c.State, me, "free"))
				.With("recover_tm", ArenaRecoverTm(c.State)).With("duel_monsters", list).With("reload_tm", me.LastBattle)
				.With("score", me.FreeScore).With("rank", pos > 0 ? pos.ToString() : "-");
		}

		static List<object> ArenaBossRows(IEnumerable<ArenaBoss> bosses, State s, bool debris)
		{
			return bosses.Select(b =>
			{
				var row = new D
				{
					{ "uniq_id", b.UniqId }, { "boss_id", b.BossId }, { "boss_name", b.Name }, { "level", b.Level }, { "type", b.Type },
					{ "is_debris", debris ? 1 : 0 }, { "atk_num", b.Attacks.Values.Sum() }, { "atk_num_all", b.AtkMax * Math.Max(1, s.Accounts.Count) },
					{ "monster_num", b.Hp }, { "monster_total", b.HpMax }, { "discovery_user", b.Discoverer }, { "feature", b.Feature },
					{ "time_limit", b.TimeLimit }, { "contribute_title", "Top contributors" },
					{ "contributions", b.Damage.OrderByDescending(x => x.Value).Take(5).Select((x, i) => (object)new D { { "rank", i + 1 },
						{ "user", ArenaNameOf(s, x.Key) }, { "num", x.Value } }).ToList() },
				};
				if (debris) { row["next_cp"] = ArenaCpCost(s); row["cp_atk_num"] = 0; }
				return (object)row;
			}).ToList();
		}

		static string ArenaNameOf(State s, int uid) { return ArenaFind(s, uid)?.Name ?? "?"; }

		static D ArenaBossList(Call c, List<ArenaBoss> all, string mode, int regulation, bool debris, out int page)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var alive = all.Where(b => b.Hp > 0).ToList();
			int pageMax = Math.Max(1, (alive.Count + ArenaPageSize - 1) / ArenaPageSize);
			page = Math.Min(Math.Max(1, c.Int("page")), pageMax);
			return Ok().With("is_regist", ArenaRemain(c.State, me, mode) > 0 ? 0 : 1).With("reload_tm", me.LastBattle).With("page", page)
				.With("page_max", pageMax).With("remain", ArenaRemain(c.State, me, mode)).With("cp", 0).With("cp_cost", ArenaCpCost(c.State))
				.With("cp_remain", 0).With("recover_tm", ArenaRecoverTm(c.State)).With("server_tm", c.State.Now)
				.With(debris ? "debris_monsters" : "raid_monsters", ArenaBossRows(alive.Skip((page - 1) * ArenaPageSize).Take(ArenaPageSize), c.State, debris));
		}

		[Route("RaidArenaDuelList.do")]
		static D RaidArenaDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			return ArenaBossList(c, ArenaWorldOf(c.State).Raid, "raid", RegRaid, false, out _)
				.With("raid_point", me.RaidPoint).With("raid_point_total", me.RaidPointTotal);
		}

		[Route("DebrisArenaDuelList.do")]
		static D DebrisArenaDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var w = ArenaWorldOf(c.State);
			return ArenaBossList(c, w.Debris, "debris", RegDebris, true, out _)
				.With("debris_point", me.DebrisPoint).With("debris_on", me.DebrisPoint > 0 ? 1 : 0).With("debris_list", ArenaDebrisList(w));
		}

		// Trials: each with the player's last result against it; is_regist 2 once every trial is passed.
		[Route("ExamDuelList.do")]
		static D ExamDuelList(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var exams = ArenaWorldOf(c.State).Exams;
			int pageMax = Math.Max(1, (exams.Count + ArenaPageSize - 1) / ArenaPageSize);
			int page = Math.Min(Math.Max(1, c.Int("page")), pageMax);
			int remain = ArenaRemain(c.State, me, "exam");
			var rows = exams.Skip((page - 1) * ArenaPageSize).Take(ArenaPageSize).Select(e => (object)new D
			{
				{ "uniq_id", e.UniqId }, { "commander_id", e.Team.CommanderId }, { "commander_name", e.Team.CommanderName }, { "level", e.Level },
				{ "type", me.LastResult.TryGetValue(-e.UniqId, out var r) ? Math.Min(r, 2) : 0 }, { "result", e.Level <= me.ExamRank ? 1 : 0 },
				{ "prize", e.Prize }, { "exam_name", e.ExamName }, { "text", e.Text }, { "advice", e.Advice },
			}).ToList();
			int regist = exams.All(e => e.Level <= me.ExamRank) && exams.Count > 0 ? 2 : remain > 0 ? 0 : 1;
			return Ok().With("is_regist", regist).With("reload_tm", me.LastBattle).With("page", page).With("page_max", pageMax)
				.With("remain", remain).With("cp", 0).With("cp_cost", ArenaCpCost(c.State)).With("cp_remain", 0).With("rank", me.ExamRank)
				.With("recover_tm", ArenaRecoverTm(c.State)).With("server_tm", c.State.Now).With("exam_monsters", rows);
		}

		// Unread arena reports of each mode; no_read_num_atk counts those where the player was attacked.
		[Route("ArenaNoReadNum.do")]
		static D ArenaNoReadNum(Call c)
		{
			int uid = c.Account.UserId;
			var w = ArenaWorldOf(c.State);
			D Info(int type)
			{
				var unread = w.Reports.Where(r => r.Type == type && r.Sees(uid) && !r.ReadBy.Contains(uid)).ToList();
				return new D { { "no_read_num_all", unread.Count }, { "no_read_num_atk", unread.Count(r => r.Def.UserId == uid) } };
			}
			return Ok().With("rank_info", Info(ArenaTypeRank)).With("duel_info", Info(ArenaTypeEvent)).With("free_info", Info(ArenaTypeFree))
				.With("exam_info", Info(ArenaTypeExam)).With("raid_info", Info(ArenaTypeRaid)).With("debrs_info", Info(ArenaTypeDebris));
		}

		//============================================================ battles

		[Route("RankArenaBattle.do")]
		static D RankArenaBattle(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var foe = ArenaFind(c.State, c.Int("to_user_id"));
			var err = ArenaDuelCheck(c, "rank", RegRank, me, foe);
			if (err != null) return err;
			var r = ArenaFight(c.State, ArenaTypeRank, ArenaSideOf(me, me.Team(RegRank), "Rank match"), ArenaSideOf(foe, foe.Team(RegRank), "Rank match"), "Rank match");
			ArenaUse(me, "rank", c.State);
			int res = ArenaResultFor(r, me.UserId);
			int gain = Math.Max(5, Math.Min(30, 15 + (foe.RankScore - me.RankScore) / 10));
			if (res == 1) { me.RankScore += gain; foe.RankScore = Math.Max(0, foe.RankScore - gain / 2); }
			else if (res == 2) { foe.RankScore += gain / 2; me.RankScore = Math.Max(0, me.RankScore - gain / 2); }
			me.RankBest = Math.Max(me.RankBest, me.RankScore);
			me.LastResult[foe.UserId] = res;
			return ArenaBattleReply(r, me.UserId, r.Text, "Rank points: " + me.RankScore + " (" + ArenaRankName(c.State, me.RankScore) + ")");
		}

		[Route("ArenaBattle.do")]
		static D ArenaBattle(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var foe = ArenaFind(c.State, c.Int("to_user_id"));
			var err = ArenaDuelCheck(c, "duel", RegEvent, me, foe);
			if (err != null) return err;
			var r = ArenaFight(c.State, ArenaTypeEvent, ArenaSideOf(me, me.Team(RegEvent), "Event duel"), ArenaSideOf(foe, foe.Team(RegEvent), "Event duel"), "Event duel");
			ArenaUse(me, "duel", c.State);
			int res = ArenaResultFor(r, me.UserId);
			if (res == 1) { me.Streak++; me.DuelPoint += 10 + 2 * me.Streak; me.WinMax = Math.Max(me.WinMax, me.Streak); }
			else { me.Streak = 0; me.DuelPoint += res == 3 ? 3 : 1; }
			me.LastResult[foe.UserId] = res;
			return ArenaBattleReply(r, me.UserId, r.Text, "Duel points: " + me.DuelPoint + (me.Streak > 1 ? " (" + me.Streak + " wins in a row)" : string.Empty));
		}

		// Free duel against a user id or a player's free duel code; no CP here.
		[Route("CommonArenaBattle.do")]
		static D CommonArenaBattle(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			string code = c.Str("code");
			var foe = code.Length > 0 ? ArenaPlayers(c.State).FirstOrDefault(p => p.Code == code) : ArenaFind(c.State, c.Int("to_user_id"));
			var err = ArenaDuelCheck(c, "free", RegFree, me, foe);
			if (err != null) return err;
			var r = ArenaFight(c.State, ArenaTypeFree, ArenaSideOf(me, me.Team(RegFree), "Free duel"), ArenaSideOf(foe, foe.Team(RegFree), "Free duel"), "Free duel");
			ArenaUse(me, "free", c.State);
			int res = ArenaResultFor(r, me.UserId);
			me.FreeScore += res == 1 ? 3 : res == 3 ? 1 : 0;
			me.LastResult[foe.UserId] = res;
			return ArenaBattleReply(r, me.UserId, r.Text, "Free duel score: " + me.FreeScore);
		}

		static D ArenaBossBattle(Call c, List<ArenaBoss> bosses, string mode, int regulation, int type, bool debris)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var w = ArenaWorldOf(c.State);
			if (!ArenaOpen(c.State, mode)) return Error(ErrArenaClosed, "this arena is closed");
			if (c.Int("cp_flag") != 0) return Error(ErrArenaNotEnoughCp, "not enough CP");
			var team = me.Team(regulation);
			if (team == null) return Error(ErrArenaNotRegistered, "enter a unit first");
			var boss = bosses.FirstOrDefault(b => b.UniqId == c.Long("uniq_id") && b.Hp > 0);
			if (boss == null) return Error(ErrArenaNoBoss, "no such boss");
			if (ArenaRemain(c.State, me, mode) <= 0 || (boss.Attacks.TryGetValue(me.UserId, out var n) ? n : 0) >= boss.AtkMax)
				return Error(ErrArenaNoTries, "no attacks left");
			string field = debris ? "Debris of " + boss.Name : "Raid on " + boss.Name;
			var def = ArenaBossSide(boss, field);
			var r = ArenaFight(c.State, type, ArenaSideOf(me, team, field), def, field);
			ArenaUse(me, mode, c.State);
			int dealt = boss.Hp - def.HcAfter[0];
			boss.Hp = def.HcAfter[0];
			boss.Attacks[me.UserId] = (boss.Attacks.TryGetValue(me.UserId, out var a) ? a : 0) + 1;
			boss.Damage[me.UserId] = (boss.Damage.TryGetValue(me.UserId, out var dmg) ? dmg : 0) + dealt;
			int points = dealt / 10 + (boss.Hp == 0 ? 50 : 1);
			string pointText;
			if (debris) { me.DebrisPoint += points; pointText = "Debris points: " + me.DebrisPoint; }
			else { me.RaidPoint += points; me.RaidPointTotal += points; me.RaidDamage += dealt; pointText = "Raid points: " + me.RaidPoint; }
			// When every boss is beaten, the next round of the seeded bosses appears, one level up.
			if (bosses.All(b => b.Hp == 0))
			{
				int round = debris ? ++w.DebrisRound : ++w.RaidRound;
				bosses.Clear();
				foreach (var b in ArenaArr(w.Seed, debris ? "debris_bosses" : "raid_bosses")) bosses.Add(ArenaBossFrom(b, round));
			}
			return ArenaBattleReply(r, me.UserId, boss.Name + ": " + dealt + " damage" + (boss.Hp == 0 ? " - defeated!" : ", " + boss.Hp + " left"), pointText);
		}

		[Route("RaidArenaBattle.do")]
		static D RaidArenaBattle(Call c) { return ArenaBossBattle(c, ArenaWorldOf(c.State).Raid, "raid", RegRaid, ArenaTypeRaid, false); }

		[Route("DebrisArenaBattle.do")]
		static D DebrisArenaBattle(Call c) { return ArenaBossBattle(c, ArenaWorldOf(c.State).Debris, "debris", RegDebris, ArenaTypeDebris, true); }

		// A trial: beating the trial of level L raises the player's trial rank to L.
		[Route("ExamArenaBattle.do")]
		static D ExamArenaBattle(Call c)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			if (!ArenaOpen(c.State, "exam")) return Error(ErrArenaClosed, "this arena is closed");
			if (c.Int("cp_flag") != 0) return Error(ErrArenaNotEnoughCp, "not enough CP");
			var team = me.Team(RegTrial);
			if (team == null) return Error(ErrArenaNotRegistered, "enter a unit first");
			var exam = ArenaWorldOf(c.State).Exams.FirstOrDefault(e => e.UniqId == c.Long("uniq_id"));
			if (exam == null) return Error(ErrArenaNoBoss, "no such trial");
			if (ArenaRemain(c.State, me, "exam") <= 0) return Error(ErrArenaNoTries, "no tries left today");
			var foe = new ArenaPlayer { UserId = 0, Name = exam.ExamName };
			var r = ArenaFight(c.State, ArenaTypeExam, ArenaSideOf(me, team, exam.ExamName), ArenaSideOf(foe, exam.Team, exam.ExamName), exam.ExamName);
			ArenaUse(me, "exam", c.State);
			int res = ArenaResultFor(r, me.UserId);
			me.LastResult[-exam.UniqId] = res;
			if (res == 1) me.ExamRank = Math.Max(me.ExamRank, exam.Level);
			return ArenaBattleReply(r, me.UserId, r.Text, res == 1 ? "Trial passed: " + string.Join(", ", exam.Prize) : "Trial failed. " + exam.Advice);
		}

		//============================================================ reports

		static bool ArenaInList(ArenaReport r, int listType, Func<ArenaSide, bool> mine)
		{
			switch (listType)
			{
			case -1: case 0: return true;
			case 1: return mine(r.Atk);
			case 2: return mine(r.Def);
			case 3: return r.Type == 3 || r.Type == 24 || r.Type == 25 || r.Type == 28;
			default: return r.Type == listType;
			}
		}

		/// <summary>The reports a list shows, newest first: the player's own, or (alliance) those of the player's alliance.</summary>
		static List<ArenaReport> ArenaReportList(Call c, bool alliance, bool arenaOnly, int listType)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			Func<ArenaSide, bool> mine = s => s.UserId == me.UserId || (alliance && me.AllianceId > 0 && s.AllianceId == me.AllianceId);
			return ArenaWorldOf(c.State).Reports.Where(r => mine(r.Atk) || mine(r.Def))
				.Where(r => !arenaOnly || ArenaReportTypes.Contains(r.Type)).Where(r => ArenaInList(r, listType, mine))
				.Where(r => ArenaFilter(c, r)).OrderByDescending(r => r.Id).ToList();
		}

		// Search filters: name_type 1 defence, 2 attack, 3 either side's name contains name; coord_type 2 the defence is at x, y.
		static bool ArenaFilter(Call c, ArenaReport r)
		{
			int nt = c.Int("name_type"); string name = c.Str("name");
			if (nt != 0 && name.Length > 0)
			{
				bool d = r.Def.Name.Contains(name, StringComparison.OrdinalIgnoreCase), a = r.Atk.Name.Contains(name, StringComparison.OrdinalIgnoreCase);
				if (!(nt == 1 ? d : nt == 2 ? a : a || d)) return false;
			}
			if (c.Int("coord_type") != 0 && (r.Def.Lx != c.Int("x") || r.Def.Ly != c.Int("y"))) return false;
			return true;
		}

		static D ArenaReportPage(Call c, bool alliance, bool arenaOnly)
		{
			int uid = c.Account.UserId;
			int type = c.Int("type");
			var list = ArenaReportList(c, alliance, arenaOnly, type);
			var all = ArenaReportList(c, alliance, arenaOnly, 0);
			int pageMax = Math.Max(1, (list.Count + ArenaPageSize - 1) / ArenaPageSize);
			int page = Math.Min(Math.Max(1, c.Int("page")), pageMax);
			return Ok().With("type", type).With("page", page).With("page_max", pageMax)
				.With("no_read_num_all", all.Count(r => !r.ReadBy.Contains(uid)))
				.With("no_read_num_other", all.Count(r => ArenaInList(r, 3, s => false) && !r.ReadBy.Contains(uid)))
				.With("reports", list.Skip((page - 1) * ArenaPageSize).Take(ArenaPageSize).Select(r => (object)ArenaReportJson(r, uid)).ToList());
		}

		[Route("UserReportList.do")]
		static D UserReportList(Call c) { return ArenaReportPage(c, false, false); }

		[Route("AllianceReportList.do")]
		static D AllianceReportList(Call c) { return ArenaReportPage(c, true, false); }

		[Route("ArenaReportList.do")]
		static D ArenaReportListRoute(Call c) { return ArenaReportPage(c, false, true); }

		static D ArenaLook(Call c, bool alliance)
		{
			var r = ArenaReportList(c, alliance, false, 0).FirstOrDefault(x => x.Id == c.Int("report_id"));
			if (r == null) return Error(ErrReportNotFound, "no such report");
			r.ReadBy.Add(c.Account.UserId);
			return Ok();
		}

		[Route("UserReportLook.do")]
		static D UserReportLook(Call c) { return ArenaLook(c, false); }

		[Route("AllianceReportLook.do")]
		static D AllianceReportLook(Call c) { return ArenaLook(c, true); }

		// One battle: its script, result text and both sides; prev/next are its neighbours in the list it
		// was opened from (list_type 1: the alliance's, else the player's; type: the list or report type).
		[Route("ReportBattleDetail.do")]
		static D ReportBattleDetail(Call c)
		{
			int uid = c.Account.UserId;
			bool alliance = c.Str("list_type") == "1";
			int type = c.Str("type").Length > 0 ? c.Int("type") : -1;
			int id = c.Int("report_id");
			var list = ArenaReportList(c, alliance, false, type);
			var r = id > 0 ? ArenaReportList(c, alliance, false, -1).FirstOrDefault(x => x.Id == id) : list.FirstOrDefault();
			if (r == null) return Error(ErrReportNotFound, "no such report");
			r.ReadBy.Add(uid);
			int idx = list.IndexOf(r);
			var reply = Ok().With("report", ArenaReportJson(r, uid)).With("page", idx >= 0 ? idx / ArenaPageSize + 1 : 1)
				.With("battle_script", r.Script).With("result", r.Result).With("telop", r.Telop);
			if (idx > 0) reply["prev_report"] = ArenaReportJson(list[idx - 1], uid);
			if (idx >= 0 && idx + 1 < list.Count) reply["next_report"] = ArenaReportJson(list[idx + 1], uid);
			foreach (var (side, key) in new[] { (r.Atk, "a"), (r.Def, "d") })
			{
				reply["comm_" + key] = new D { { "id", side.CommanderId }, { "name", side.CommanderName }, { "lev_before", side.CommanderLevel },
					{ "lev_after", side.CommanderLevel }, { "awake_exp", 0 } };
				for (int i = 0; i < side.Before.Count && i < 6; i++)
				{
					var m = side.Before[i];
					reply["mons_" + key + i] = new D { { "id", m.Id }, { "hc_before", m.Hc }, { "hc_after", i < side.HcAfter.Count ? side.HcAfter[i] : m.Hc },
						{ "lev_before", m.Level }, { "lev_after", m.Level }, { "lev_awake", 0 }, { "stamina", 100 }, { "edition_type", 0 }, { "posmask", m.Pos } };
				}
			}
			return reply;
		}

		//============================================================ rankings

		/// <summary>
		/// One ranking page computed from the players: rows sorted by the score of that ranking type,
		/// ten a page; page 0 (or none) is the page holding the player, or the player named by "name";
		/// nation_type 1 keeps the player's nation only. blink_cursor_line is the 1-based row of the
		/// player (or the searched name) on the page, 0 when not on it.
		/// </summary>
		static D ArenaRanking(Call c, int defType, params int[] allowed)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			int type = c.Str("type").Length > 0 ? c.Int("type") : defType;
			if (!allowed.Contains(type)) type = defType;
			if (type == 15 && c.Int("viewtype") == 1) type = 16;
			var players = ArenaPlayers(c.State);
			if (c.Int("nation_type") == 1) players = players.Where(p => p.Nation == me.Nation).ToList();

			long Power(ArenaPlayer p, bool atk) { var t = p.Teams.FirstOrDefault(); return t == null ? 0 : t.Mons.Sum(m => (long)m.Hc * (atk ? m.Attack : m.Defense) / 100); }
			List<(int id, string name, long score, D row)> rows;
			string title;
			// An event of the seed (arena.events) ranks the event duel: its points, and the best run of wins.
			var ev = ArenaArr(ArenaWorldOf(c.State).Seed, "events").FirstOrDefault(e => ArenaInt(e, "type", -1) == type);
			switch (ev != null ? -1 : type)
			{
			case -1:
				title = ArenaStr(ev, "event_name", "Event");
				rows = players.Where(p => p.Entered(RegEvent)).Select(p => (p.UserId, p.Name, (long)p.DuelPoint,
					new D { { "value_1", p.WinMax }, { "nation", p.Nation } })).ToList();
				break;
			case 0:   // alliances: the players grouped by alliance
				title = "Alliance ranking";
				rows = players.Where(p => p.AllianceId > 0).GroupBy(p => p.AllianceId).Select(g => (g.Key, g.First().AllianceName,
					g.Sum(p => Power(p, true) + Power(p, false)), new D { { "group_num", g.Count() }, { "level", 1 }, { "dungeon_num", 0 },
					{ "recruit_flg", 0 }, { "member_num", g.Count() }, { "nation", g.First().Nation } })).ToList();
				break;
			case 5:   // nations
				title = "Nation ranking";
				rows = players.GroupBy(p => p.Nation).Select(g => (g.Key, "Nation " + g.Key, g.Sum(p => Power(p, true) + Power(p, false)),
					new D { { "player_num", g.Count() }, { "alliance_num", g.Where(p => p.AllianceId > 0).Select(p => p.AllianceId).Distinct().Count() } })).ToList();
				break;
			case 6: case 7:
				title = type == 6 ? "Arena ranking" : "Arena ranking (last week)";
				var lastWeek = players.OrderByDescending(p => p.DuelPointLast).ToList();
				rows = players.Select(p => (p.UserId, p.Name, (long)(type == 6 ? p.DuelPoint : p.DuelPointLast), new D { { "duel_point", (long)(type == 6 ? p.DuelPoint : p.DuelPointLast) },
					{ "rank_last_week", ArenaPosition(lastWeek, p.UserId) }, { "rank_max", 0 }, { "win_max", p.WinMax } })).ToList();
				break;
			case 8: case 9:
				title = type == 8 ? "Raid ranking" : "Raid ranking (damage)";
				rows = players.Select(p => (p.UserId, p.Name, (long)(type == 8 ? p.RaidPointTotal : p.RaidDamage), new D { { "raid_score", (long)(type == 8 ? p.RaidPointTotal : p.RaidDamage) },
					{ "rank_last_week", 0 }, { "rank_max", 0 }, { "win_max", 0 } })).ToList();
				break;
			case 14: case 15: case 16:
				title = type == 14 ? "Rank match ranking" : type == 15 ? "Rank match total" : "Rank match total (last season)";
				var last = players.OrderByDescending(p => p.RankLastWeek).ToList();
				rows = players.Where(p => type == 16 || p.Entered(RegRank)).Select(p =>
				{
					long sc = type == 14 ? p.RankScore : type == 15 ? p.RankBest : p.RankLastWeek;
					return (p.UserId, p.Name, sc, new D { { "duel_score", sc }, { "rank_last_week", ArenaPosition(last, p.UserId) },
						{ "rank_id", ArenaRankName(c.State, (int)sc) }, { "rank_id_best", ArenaRankName(c.State, Math.Max(p.RankBest, (int)sc)) } });
				}).ToList();
				break;
			default:  // 1 total, 2 attack, 3 defence, 4 defeats: the players' team strength
				title = type == 2 ? "Attack ranking" : type == 3 ? "Defence ranking" : type == 4 ? "Defeat ranking" : "Total ranking";
				rows = players.Select(p =>
				{
					long a = Power(p, true), d = Power(p, false);
					long sc = type == 2 ? a : type == 3 ? d : type == 4 ? p.WinMax : a + d;
					return (p.UserId, p.Name, sc, new D { { "population", p.Teams.FirstOrDefault()?.Mons.Sum(m => m.Hc) ?? 0 }, { "total", a + d },
						{ "attack", a }, { "defense", d }, { "arena_award_grade", 0 }, { "nation", p.Nation } });
				}).ToList();
				break;
			}
			rows = rows.OrderByDescending(x => x.score).ThenBy(x => x.id).ToList();
			int mine = type == 0 ? rows.FindIndex(x => x.id == me.AllianceId) : type == 5 ? rows.FindIndex(x => x.id == me.Nation) : rows.FindIndex(x => x.id == me.UserId);
			string name = c.Str("name");
			if (name.Length > 0) mine = rows.FindIndex(x => x.name.Contains(name, StringComparison.OrdinalIgnoreCase));
			int pageMax = Math.Max(1, (rows.Count + ArenaPageSize - 1) / ArenaPageSize);
			int page = c.Int("page") > 0 ? Math.Min(c.Int("page"), pageMax) : mine >= 0 ? mine / ArenaPageSize + 1 : 1;
			var list = new List<object>();
			for (int i = (page - 1) * ArenaPageSize; i < rows.Count && i < page * ArenaPageSize; i++)
			{
				var row = new D(rows[i].row) { ["rank"] = i + 1, ["id"] = rows[i].id, ["name"] = rows[i].name, ["type"] = type };
				if (type == 0 || type == 5 || type < 4 || ev != null) row["score"] = rows[i].score;
				if (!row.ContainsKey("nation")) row["nation"] = 0;
				list.Add(row);
			}
			int blink = mine >= 0 && mine / ArenaPageSize + 1 == page ? mine % ArenaPageSize + 1 : 0;
			var reply = Ok().With("blink_cursor_line", blink).With("page", page).With("page_max", pageMax).With("type", type)
				.With("str_tm", DateTimeOffset.FromUnixTimeSeconds(c.State.Now).UtcDateTime.ToString("yyyy/MM/dd HH:mm") + " UTC")
				.With("name", title).With("is_event", ev != null ? 1 : 0).With("my_nation", me.Nation).With("ranking", list);
			if (ev != null)
				foreach (var key in new[] { "tab_name", "score_caption", "caption_1", "caption_2", "caption_3" }) reply[key] = ArenaStr(ev, key, string.Empty);
			return reply;
		}

		// The rankings of the menu, with the seed's events: each page lists their tabs, and an event's type asks its ranking.
		[Route("Ranking.do")]
		static D Ranking(Call c)
		{
			var events = ArenaArr(ArenaWorldOf(c.State).Seed, "events").ToList();
			var tabs = events.Select(e => (object)new D { { "type", ArenaInt(e, "type", 0) }, { "event_name", ArenaStr(e, "event_name", string.Empty) },
				{ "tab_name", ArenaStr(e, "tab_name", string.Empty) }, { "caption_name", ArenaStr(e, "caption_name", string.Empty) },
				{ "score_caption", ArenaStr(e, "score_caption", string.Empty) }, { "caption_1", ArenaStr(e, "caption_1", string.Empty) },
				{ "caption_2", ArenaStr(e, "caption_2", string.Empty) }, { "caption_3", ArenaStr(e, "caption_3", string.Empty) } }).ToList();
			return ArenaRanking(c, 1, new[] { 0, 1, 2, 3, 4, 5 }.Concat(events.Select(e => ArenaInt(e, "type", 0))).ToArray()).With("event", tabs);
		}

		[Route("ArenaRanking.do")]
		static D ArenaRankingRoute(Call c) { return ArenaRanking(c, 6, 6, 7); }

		[Route("RaidArenaRanking.do")]
		static D RaidArenaRanking(Call c) { return ArenaRanking(c, 8, 8, 9); }

		[Route("RankArenaRanking.do")]
		static D RankArenaRanking(Call c) { return ArenaRanking(c, 14, 14); }

		[Route("RankArenaTotalRanking.do")]
		static D RankArenaTotalRanking(Call c) { return ArenaRanking(c, 15, 15, 16); }

		//============================================================ point shops

		/// <summary>
		/// The points a shop takes: "point" the arena (duel) points, "debris" the debris keys, "coin" the medals,
		/// "rank" the rank match score; what the shops have taken is set off, so the rankings keep the points won.
		/// </summary>
		static int ArenaShopBalance(ArenaPlayer p, string shop)
		{
			int earned = shop == "debris" ? p.DebrisPoint : shop == "coin" ? p.Coin : shop == "rank" ? p.RankScore : p.DuelPoint;
			return Math.Max(0, earned - (p.Spent.TryGetValue(shop, out var s) ? s : 0));
		}

		static int ArenaShopBought(ArenaPlayer p, string shop, int goodsId) { return p.Bought.TryGetValue(shop + ":" + goodsId, out var n) ? n : 0; }

		/// <summary>
		/// One goods entry as APS_ListItemN / APS_ListItemD read it: the seed's goods (arena.shops.SHOP) with the
		/// stock left for the player; a unit brings its card, a debris goods its key and whether this exchange unlocks it.
		/// </summary>
		static D ArenaShopGoodsJson(Call c, ArenaPlayer me, string shop, JsonNode g)
		{
			int id = ArenaInt(g, "goods_id", 0), limit = ArenaInt(g, "limit", 1);
			var j = new D
			{
				{ "goods_type", ArenaInt(g, "goods_type", 2) }, { "goods_id", id }, { "goods_title", ArenaStr(g, "title", string.Empty) },
				{ "goods_content", ArenaStr(g, "content", string.Empty) }, { "price", ArenaInt(g, "price", 0) },
				{ "inventory", Math.Max(0, limit - ArenaShopBought(me, shop, id)) }, { "total", limit },
			};
			if (ArenaInt(g, "goods_type", 2) == 1)
			{
				var mon = ShopMonsterJson(ShopW(c), ArenaInt(g?["present"], "m_id", 0));
				mon["skills"] = (g?["skills"] ?? new JsonArray()).DeepClone();
				j["monster"] = mon;
			}
			if (shop == "debris")
			{
				var all = ArenaArr(ArenaWorldOf(c.State).Seed?["shops"], shop).Where(x => ArenaInt(x, "unlock", 0) != 0).ToList();
				j["key_name"] = ArenaStr(ArenaWorldOf(c.State).Seed?["shops"], "key_name", "Key");
				j["key_num"] = ArenaInt(g, "price", 0);
				j["unlock"] = ArenaInt(g, "unlock", 0) != 0 && ArenaShopBought(me, shop, id) == 0 ? 1 : 0;
				j["total_open"] = all.Count(x => ArenaShopBought(me, shop, ArenaInt(x, "goods_id", 0)) > 0) + 1;
			}
			return j;
		}

		/// <summary>
		/// The shop's list and the player's balance under the key the client reads (point, rest_num, coin_num); with
		/// goods_id, first the exchange: the stock and the balance are checked, the price is taken and the goods go to
		/// the present box (the seed's "present": a monster, a ticket or DP), and "buy" names them.
		/// </summary>
		static D ArenaShop(Call c, string shop, string balanceKey, bool buy)
		{
			var me = ArenaPlayerOf(c.State, c.Account);
			var goods = ArenaArr(ArenaWorldOf(c.State).Seed?["shops"], shop).ToList();
			D bought = null;
			if (buy)
			{
				int id = c.Int("goods_id");
				var g = goods.FirstOrDefault(x => ArenaInt(x, "goods_id", 0) == id);
				if (g == null || ArenaShopBought(me, shop, id) >= ArenaInt(g, "limit", 1)) return Error(ErrArenaShopNoGoods, "no such goods left");
				int price = ArenaInt(g, "price", 0);
				if (ArenaShopBalance(me, shop) < price) return Error(ErrArenaShopShort, "not enough points");
				bought = new D { { "goods_title", ArenaStr(g, "title", string.Empty) }, { "goods_type", ArenaInt(g, "goods_type", 2) },
					{ "unlock", ArenaInt(g, "unlock", 0) != 0 && ArenaShopBought(me, shop, id) == 0 ? 1 : 0 } };
				me.Spent[shop] = (me.Spent.TryGetValue(shop, out var s) ? s : 0) + price;
				me.Bought[shop + ":" + id] = ArenaShopBought(me, shop, id) + 1;
				var pr = g["present"];
				var a = ShopA(c);
				a.Presents.Add(new ShopPresent
				{
					Id = a.NextPresentId++, Kind = ArenaStr(pr, "kind", "dp"), Title = ArenaStr(g, "title", string.Empty),
					Desc = ArenaStr(g, "content", string.Empty), MId = ArenaInt(pr, "m_id", 0), Num = ArenaInt(pr, "num", 1), TicketType = ArenaInt(pr, "ticket_type", 1),
				});
			}
			var reply = Ok().With(balanceKey, ArenaShopBalance(me, shop)).With("goods_list", goods.Select(g => (object)ArenaShopGoodsJson(c, me, shop, g)).ToList());
			if (bought != null) reply["buy"] = bought;
			return reply;
		}

		// type 0: the arena point shop, 1: the debris shop (keys); the reply says which it is.
		static D ArenaPointShopOf(Call c, bool buy)
		{
			int type = c.Int("type") == 1 ? 1 : 0;
			return ArenaShop(c, type == 1 ? "debris" : "point", type == 1 ? "rest_num" : "point", buy).With("type", type);
		}

		[Route("ArenaPointShop.do")]
		static D ArenaPointShop(Call c) { return ArenaPointShopOf(c, false); }

		[Route("ArenaPointShopBuy.do")]
		static D ArenaPointShopBuy(Call c) { return ArenaPointShopOf(c, true); }

		[Route("CoinShop.do")]
		static D CoinShop(Call c) { return ArenaShop(c, "coin", "coin_num", false); }

		[Route("CoinShopBuy.do")]
		static D CoinShopBuy(Call c) { return ArenaShop(c, "coin", "coin_num", true); }

		[Route("RankArenaShop.do")]
		static D RankArenaShop(Call c) { return ArenaShop(c, "rank", "point", false); }

		[Route("RankArenaShopBuy.do")]
		static D RankArenaShopBuy(Call c) { return ArenaShop(c, "rank", "point", true); }
	}
}
