// Stand-in for the game's server: the alliance routes (Alliance*.do), the three boards (alliance board
// AllianceBbs*.do, recruitment board JoinBbs*.do / BbsJoin*.do, world board WorldBbs*.do) and the war log
// (WarSummaryList.do). Each answer is computed from the posted form and the "alliance" part of the state,
// which is made from the seed's "alliance" section. Times are kept in seconds and sent in milliseconds, as the client
// reads the boards' and the war log's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Api
	{
		// Refusals the player can meet in normal play: non-fatal in the client (10000+).
		/// <summary>No alliance with that id.</summary>
		public const int ErrAllianceNotFound = 10101;
		/// <summary>The viewer's position in the alliance does not allow the action.</summary>
		public const int ErrAllianceNotPermitted = 10102;
		/// <summary>No such thread on that board.</summary>
		public const int ErrBbsNoThread = 10103;
		/// <summary>No such message on that board.</summary>
		public const int ErrBbsNoMessage = 10104;
		/// <summary>A subject, body or name was empty or too long.</summary>
		public const int ErrAllianceBadText = 10105;
		/// <summary>No pending request of that kind.</summary>
		public const int ErrAllianceNoRequest = 10106;
		/// <summary>That user is not a member (or is the wrong member) for the action.</summary>
		public const int ErrAllianceNoMember = 10107;
		/// <summary>Not enough resources for the donation.</summary>
		public const int ErrAllianceShortResources = 10108;
		/// <summary>A number out of range (negative donation, unknown relation type ...).</summary>
		public const int ErrAllianceBadValue = 10109;
		/// <summary>The same request is already pending (or already in effect).</summary>
		public const int ErrAllianceAlreadyRequested = 10110;
		/// <summary>The alliance has no room for another member.</summary>
		public const int ErrAllianceFull = 10111;
		/// <summary>The leader cannot leave; the leadership must be handed over first.</summary>
		public const int ErrAllianceLeaderCannotLeave = 10112;
		/// <summary>Another alliance already has that name.</summary>
		public const int ErrAllianceNameTaken = 10113;

		const int AllianceNameMax = 32;
		const int BbsSubjectMax = 64;
		const int BbsBodyMax = 2000;

		// ============================================================ state

		sealed class AlUser
		{
			public int Id;
			public string Name = string.Empty;
			public int AllianceId;
			public int Lx, Ly, TownNum = 1;
			public long Score, Donation;
			public long LastSeen;
		}

		sealed class AlRequest
		{
			/// <summary>The requesting user (join, leave) or the requesting alliance's leader (invite, board join).</summary>
			public int Id;
			/// <summary>The requesting alliance (invite, board join).</summary>
			public int FromAlliance;
			public string Comment = string.Empty;
			public int State;
			public long Tm;
		}

		sealed class Alli
		{
			public int Id;
			public string Name = string.Empty;
			public int LeaderId, SubleaderId;
			public int Level = 1, Nation, Lx, Ly, Recruit;
			public string Comment = string.Empty;
			public long Score, DonationNow;
			public int MasterId;
			/// <summary>This alliance's relation toward others: alliance id → 1 friendship, 2 non-aggression, 3 hostility.</summary>
			public readonly Dictionary<int, int> Relations = new Dictionary<int, int>();
			public readonly List<AlRequest> JoinReqs = new List<AlRequest>();
			public readonly List<AlRequest> LeaveReqs = new List<AlRequest>();
			/// <summary>Invitations this alliance received from others.</summary>
			public readonly List<AlRequest> InviteReqs = new List<AlRequest>();
			/// <summary>Requests of other alliances to share this alliance's recruitment thread.</summary>
			public readonly List<AlRequest> BbsJoinReqs = new List<AlRequest>();
			/// <summary>Alliances sharing this alliance's recruitment thread, with the time each joined.</summary>
			public readonly List<AlRequest> BbsShared = new List<AlRequest>();
			public readonly List<JsonObject> Dungeons = new List<JsonObject>();
			public readonly List<AlWarLog> WarLog = new List<AlWarLog>();
			public int LeaderChangeTo;
			public long LeaderChangeTm;
		}

		sealed class AlWarLog { public long Id; public long Tm; public string Msg; }

		sealed class BbsMsg
		{
			public int Id, Seq, UserId, AllianceId;
			public string Body, UserName, AllianceName;
			public long Tm;
			public long ReportId = -1;
		}

		sealed class BbsThread
		{
			public int Id, OwnerAlliance, CreatorId;
			public string Subject, CreatorName;
			public long CreateTm;
			public int NextSeq = 1;
			public readonly List<BbsMsg> Messages = new List<BbsMsg>();
			public BbsMsg Last { get { return Messages[Messages.Count - 1]; } }
		}

		enum BoardKind { Alliance, Join, World }

		sealed class AlWorld
		{
			public int PageSize = 10;
			public long LeaderChangeSec;
			public readonly List<JsonObject> Levels = new List<JsonObject>();
			public readonly List<JsonObject> Regions = new List<JsonObject>();
			/// <summary>The nations, each in one region ("region").</summary>
			public readonly List<JsonObject> Nations = new List<JsonObject>();
			public readonly List<Alli> Alliances = new List<Alli>();
			public readonly Dictionary<int, AlUser> Users = new Dictionary<int, AlUser>();
			/// <summary>Threads of all three boards; an alliance-board thread belongs to OwnerAlliance.</summary>
			public readonly Dictionary<BoardKind, List<BbsThread>> Boards = new Dictionary<BoardKind, List<BbsThread>>
				{ { BoardKind.Alliance, new List<BbsThread>() }, { BoardKind.Join, new List<BbsThread>() }, { BoardKind.World, new List<BbsThread>() } };
			public readonly List<int[]> Reports = new List<int[]>();
			int m_nextId = 1000;
			public int NextId() { return ++m_nextId; }

			public Alli Find(int id) { return Alliances.FirstOrDefault(a => a.Id == id); }
			public IEnumerable<AlUser> Members(Alli a) { return Users.Values.Where(u => u.AllianceId == a.Id).OrderBy(u => u.Id); }
			public string UserName(int id) { return Users.TryGetValue(id, out var u) ? u.Name : string.Empty; }

			public JsonObject LevelRow(int level)
			{
				return Levels.LastOrDefault(l => ((int?)l["level"] ?? 0) <= level) ?? Levels.FirstOrDefault() ?? new JsonObject();
			}

			public int MemberMax(Alli a) { return (int?)LevelRow(a.Level)["member_max"] ?? 10; }

			/// <summary>Applies a leadership handover whose time has come.</summary>
			public void Tick(long now)
			{
				foreach (var a in Alliances)
					if (a.LeaderChangeTo != 0 && now >= a.LeaderChangeTm)
					{
						if (Users.TryGetValue(a.LeaderChangeTo, out var u) && u.AllianceId == a.Id)
						{
							if (a.SubleaderId == u.Id) a.SubleaderId = 0;
							a.LeaderId = u.Id;
						}
						a.LeaderChangeTo = 0;
						a.LeaderChangeTm = 0;
					}
			}

			/// <summary>Moves a user out of their alliance (into newAlliance, 0 for none), mending the old one.</summary>
			public void MoveUser(AlUser u, int newAlliance)
			{
				var old = Find(u.AllianceId);
				u.AllianceId = newAlliance;
				foreach (var a in Alliances)
				{
					a.JoinReqs.RemoveAll(r => r.Id == u.Id);
					a.LeaveReqs.RemoveAll(r => r.Id == u.Id);
				}
				if (old == null) return;
				if (old.SubleaderId == u.Id) old.SubleaderId = 0;
				if (old.LeaderChangeTo == u.Id) { old.LeaderChangeTo = 0; old.LeaderChangeTm = 0; }
				if (old.LeaderId != u.Id) return;
				var next = old.SubleaderId != 0 && Users.TryGetValue(old.SubleaderId, out var sub) ? sub : Members(old).FirstOrDefault();
				if (next != null)
				{
					old.LeaderId = next.Id;
					if (old.SubleaderId == next.Id) old.SubleaderId = 0;
					return;
				}
				// Nobody is left: the alliance goes, with everything that points at it.
				Alliances.Remove(old);
				foreach (var a in Alliances)
				{
					if (a.MasterId == old.Id) a.MasterId = 0;
					a.Relations.Remove(old.Id);
					a.InviteReqs.RemoveAll(r => r.FromAlliance == old.Id);
					a.BbsJoinReqs.RemoveAll(r => r.FromAlliance == old.Id);
					a.BbsShared.RemoveAll(r => r.FromAlliance == old.Id);
				}
				Boards[BoardKind.Alliance].RemoveAll(t => t.OwnerAlliance == old.Id);
			}

			public BbsThread AddThread(BoardKind kind, int owner, AlUser u, string subject, string body, long reportId, long now)
			{
				var t = new BbsThread { Id = NextId(), OwnerAlliance = owner, CreatorId = u.Id, CreatorName = u.Name, Subject = subject, CreateTm = now };
				AddMessage(t, u, body, reportId, now);
				Boards[kind].Add(t);
				return t;
			}

			public BbsMsg AddMessage(BbsThread t, AlUser u, string body, long reportId, long now)
			{
				var al = Find(u.AllianceId);
				var m = new BbsMsg { Id = NextId(), Seq = t.NextSeq++, UserId = u.Id, UserName = u.Name, AllianceId = u.AllianceId,
					AllianceName = al?.Name ?? string.Empty, Body = body, Tm = now, ReportId = reportId > 0 ? reportId : -1 };
				t.Messages.Add(m);
				return m;
			}

			public static AlWorld Load(JsonNode seed, long now)
			{
				var w = new AlWorld();
				var s = seed as JsonObject ?? new JsonObject();
				w.PageSize = Math.Max(1, (int?)s["page_size"] ?? 10);
				w.LeaderChangeSec = (long?)s["leader_change_sec"] ?? 0;
				foreach (var l in Arr(s, "levels")) w.Levels.Add((JsonObject)l.DeepClone());
				if (w.Levels.Count == 0) w.Levels.Add(new JsonObject { ["level"] = 1, ["donation_next"] = 1000, ["member_max"] = 10 });
				foreach (var r in Arr(s, "regions")) w.Regions.Add((JsonObject)r.DeepClone());
				foreach (var n in Arr(s, "nations")) w.Nations.Add((JsonObject)n.DeepClone());
				foreach (var u in Arr(s, "users"))
				{
					var user = new AlUser { Id = (int)u["user_id"], Name = (string)u["name"] ?? string.Empty, AllianceId = (int?)u["alliance_id"] ?? 0,
						Lx = (int?)u["lx"] ?? 0, Ly = (int?)u["ly"] ?? 0, TownNum = (int?)u["town_num"] ?? 1,
						Score = (long?)u["score"] ?? 0, Donation = (long?)u["donation"] ?? 0 };
					w.Users[user.Id] = user;
				}
				foreach (var a in Arr(s, "alliances"))
				{
					var al = new Alli { Id = (int)a["alliance_id"], Name = (string)a["name"] ?? string.Empty, LeaderId = (int?)a["leader_user_id"] ?? 0,
						SubleaderId = (int?)a["subleader_user_id"] ?? 0, Level = (int?)a["level"] ?? 1, Nation = (int?)a["nation"] ?? 0,
						Lx = (int?)a["lx"] ?? 0, Ly = (int?)a["ly"] ?? 0, Comment = (string)a["comment"] ?? string.Empty,
						Recruit = (int?)a["recruit_flg"] ?? 0, Score = (long?)a["score"] ?? 0, DonationNow = (long?)a["donation_now"] ?? 0,
						MasterId = (int?)a["master_alliance_id"] ?? 0 };
					w.Alliances.Add(al);
				}
				foreach (var r in Arr(s, "join_reqs"))
					w.Find((int)r["alliance_id"])?.JoinReqs.Add(new AlRequest { Id = (int)r["user_id"], Comment = (string)r["comment"] ?? string.Empty, Tm = now });
				foreach (var r in Arr(s, "relations"))
					w.Find((int)r["from"])?.Relations.Add((int)r["to"], (int)r["type"]);
				foreach (var d in Arr(s, "dungeons"))
					w.Find((int)d["alliance_id"])?.Dungeons.Add((JsonObject)d.DeepClone());
				foreach (var l in Arr(s, "war_log"))
					w.Find((int)l["alliance_id"])?.WarLog.Add(new AlWarLog { Id = w.NextId(), Tm = now - ((long?)l["ago"] ?? 0), Msg = (string)l["msg"] ?? string.Empty });
				foreach (var t in Arr(s, "threads"))
				{
					var kind = (string)t["board"] == "join" ? BoardKind.Join : (string)t["board"] == "world" ? BoardKind.World : BoardKind.Alliance;
					if (!w.Users.TryGetValue((int)t["user_id"], out var u)) continue;
					w.AddThread(kind, (int?)t["alliance_id"] ?? u.AllianceId, u, (string)t["subject"] ?? string.Empty, (string)t["body"] ?? string.Empty, 0, now);
				}
				return w;
			}

			static IEnumerable<JsonNode> Arr(JsonObject s, string key) { return (s[key] as JsonArray ?? new JsonArray()).Where(n => n != null); }
		}

		// ============================================================ helpers

		static AlWorld AlW(Call c)
		{
			var w = c.State.Part("alliance", n => AlWorld.Load(n, c.State.Now));
			w.Tick(c.State.Now);
			return w;
		}

		/// <summary>The logged-in player's record; a player the seed does not know starts with no alliance.</summary>
		static AlUser AlMe(Call c)
		{
			var a = c.Account;
			var w = AlW(c);
			if (!w.Users.TryGetValue(a.UserId, out var u))
				w.Users[a.UserId] = u = new AlUser { Id = a.UserId, Name = a.Name };
			if (!string.IsNullOrEmpty(a.Name)) u.Name = a.Name;
			u.LastSeen = c.State.Now;
			return u;
		}

		/// <summary>The player's alliance; a player with none founds their own (leader, alone).</summary>
		static Alli AlMine(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var al = w.Find(me.AllianceId);
			if (al != null) return al;
			int id = w.Alliances.Count == 0 ? 1 : w.Alliances.Max(x => x.Id) + 1;
			string baseName = (me.Name.Length > 0 ? me.Name : "Player " + me.Id) + "'s Alliance";
			string name = baseName;
			for (int i = 2; w.Alliances.Any(x => x.Name == name); i++) name = baseName + " " + i;
			al = new Alli { Id = id, Name = name, LeaderId = me.Id, Lx = me.Lx, Ly = me.Ly };
			w.Alliances.Add(al);
			me.AllianceId = id;
			return al;
		}

		// The player's resources are the town's (Api.Town.cs): shown from there, and a donation spends them there.
		static Dictionary<string, object> AlTownResource(Call c)
		{
			var m = Master(c);
			var t = Town(c);
			Advance(c, m, t);
			return Resource(c, m, t);
		}


		/// <summary>A player's alliance and castle for the profile, as the alliance data has them; the town is shown to the player and the allies.</summary>
		static Dictionary<string, object> AlProfileFields(Call c, int userId)
		{
			var w = AlW(c);
			var me = AlMe(c);
			w.Users.TryGetValue(userId, out var u);
			int alliance = u != null && w.Find(u.AllianceId) != null ? u.AllianceId : 0;
			return new Dictionary<string, object> { { "alliance_id", alliance }, { "castle_field_id", u != null ? AlFieldId(u.Lx, u.Ly) : 0 },
				{ "town_visible", userId == me.Id || (alliance != 0 && alliance == me.AllianceId) ? 1 : 0 } };
		}

		/// <summary>An arena player's alliance as the alliance data has it: the arena, its reports and rankings name the same one.</summary>
		static void AlArenaAlliance(State s, ArenaPlayer p)
		{
			var w = s.Part("alliance", n => AlWorld.Load(n, s.Now));
			var a = w.Users.TryGetValue(p.UserId, out var u) ? w.Find(u.AllianceId) : null;
			p.AllianceId = a?.Id ?? 0;
			p.AllianceName = a?.Name ?? string.Empty;
		}

		static bool AlIsStaff(Alli a, AlUser u) { return a.LeaderId == u.Id || (a.SubleaderId != 0 && a.SubleaderId == u.Id); }

		static int AlFieldId(int lx, int ly) { return (ly + 1200) * 2401 + (lx + 1200) + 1; }

		static void AlRequire(bool ok, int code, string msg) { if (!ok) throw new ApiError(code, msg); }

		static Alli AlFind(AlWorld w, int id)
		{
			var a = w.Find(id);
			AlRequire(a != null, ErrAllianceNotFound, "That alliance does not exist.");
			return a;
		}

		static int AlRank(AlWorld w, Alli a) { return 1 + w.Alliances.Count(x => x.Score > a.Score); }

		static List<object> AlRelationList(AlWorld w, Alli a, int type)
		{
			return a.Relations.Where(r => r.Value == type && w.Find(r.Key) != null).OrderBy(r => r.Key)
				.Select(r => (object)new Dictionary<string, object> { { "alliance_id", r.Key }, { "alliance_name", w.Find(r.Key).Name } }).ToList();
		}

		static int AlPageMax(int count, int size) { return Math.Max(1, (count + size - 1) / size); }

		static int AlPage(int page, int pageMax) { return Math.Min(Math.Max(page, 1), pageMax); }

		static string AlText(Call c, string key, int max)
		{
			string s = c.Str(key).Trim();
			AlRequire(s.Length > 0 && s.Length <= max, ErrAllianceBadText, key + " must be 1 to " + max + " characters.");
			return s;
		}

		// ============================================================ the alliance

		// One alliance (own when alliance_id is absent) with the viewer's state and button texts toward it.
		[Route("Alliance.do")]
		static Dictionary<string, object> Alliance(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			var a = c.Form.ContainsKey("alliance_id") && c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : mine;
			var lv = w.LevelRow(a.Level);
			var next = w.Levels.FirstOrDefault(l => ((int?)l["level"] ?? 0) == a.Level);
			bool own = a.Id == mine.Id;
			bool staff = AlIsStaff(mine, me);
			var master = w.Find(a.MasterId);
			var slaves = w.Alliances.Where(x => x.MasterId == a.Id).ToList();
			var joinReq = w.Alliances.FirstOrDefault(x => x.JoinReqs.Any(r => r.Id == me.Id));

			// state: the invitation from the viewer's alliance (0 none possible, 1 can invite, 2 invitation pending).
			int state = own || !staff || a.MasterId == mine.Id ? 0 : a.InviteReqs.Any(r => r.FromAlliance == mine.Id) ? 2 : 1;
			// state_2: the viewer's own join request (0 none possible, 1 can ask, 2 pending here).
			int state2 = own ? 0 : joinReq == a ? 2 : a.Recruit == 1 && mine.LeaderId != me.Id ? 1 : 0;
			// bbs_state: sharing a's recruitment thread (0 none possible, 1 can ask, 2 pending, 3 shared).
			int bbs = own || !staff ? 0 : a.BbsShared.Any(r => r.FromAlliance == mine.Id) ? 3 : a.BbsJoinReqs.Any(r => r.FromAlliance == mine.Id) ? 2 : 1;
			string[] stateMsg = { string.Empty, "You can invite this alliance.", "Your invitation is pending." };
			string[] stateBtn = { string.Empty, "Invite", "Cancel invitation" };
			string[] stateDlg = { string.Empty, "Invite " + a.Name + " to your alliance?", "Withdraw the invitation to " + a.Name + "?" };
			string[] state2Msg = { string.Empty, "This alliance is recruiting.", "Your join request is pending." };
			string[] state2Btn = { string.Empty, "Request to join", "Cancel request" };
			string[] state2Dlg = { string.Empty, "Ask to join " + a.Name + "?", "Withdraw your join request?" };
			string[] bbsMsg = { string.Empty, "You can ask to share this recruitment board.", "Your board request is pending.", "Your alliance shares this board." };
			string[] bbsBtn = { string.Empty, "Request board", "Cancel request", string.Empty };
			string[] bbsDlg = { string.Empty, "Ask to share the board of " + a.Name + "?", "Withdraw the board request?", string.Empty };

			return Ok().With("resource", AlTownResource(c))
				.With("name", a.Name).With("alliance_id", a.Id).With("leader_user_id", a.LeaderId).With("leader_name", w.UserName(a.LeaderId))
				.With("level", a.Level).With("member_num", w.Members(a).Count()).With("member_max", w.MemberMax(a))
				.With("exp_bonus_m100", (int?)lv["exp_bonus_m100"] ?? 100).With("material_bonus_m100", (int?)lv["material_bonus_m100"] ?? 100)
				.With("donation_now", a.DonationNow).With("donation_next", (long?)(next ?? lv)["donation_next"] ?? 0)
				.With("score", a.Score).With("rank", AlRank(w, a)).With("comment", a.Comment).With("is_recruit", a.Recruit == 1 ? 1 : 0)
				.With("is_my_alliance", own ? 1 : 0).With("master_alliance_id", master?.Id ?? 0).With("master_alliance_name", master?.Name ?? string.Empty)
				.With("state", state).With("state_msg", stateMsg[state]).With("button_msg", stateBtn[state]).With("dialog_msg", stateDlg[state])
				.With("state_2", state2).With("state_2_msg", state2Msg[state2]).With("button_2_msg", state2Btn[state2]).With("dialog_2_msg", state2Dlg[state2])
				.With("join_req_alliance_id", joinReq?.Id ?? 0)
				.With("slave_num", slaves.Count).With("slave_member_num", slaves.Sum(x => w.Members(x).Count()))
				.With("nation", a.Nation).With("nation_message", a.Nation > 0 ? string.Empty : "No nation chosen yet.")
				.With("bbs_state", bbs).With("bbs_state_msg", bbsMsg[bbs]).With("bbs_button_msg", bbsBtn[bbs]).With("bbs_dialog_msg", bbsDlg[bbs])
				.With("al_relation_friendly", AlRelationList(w, a, 1)).With("al_relation_inviolability", AlRelationList(w, a, 2))
				.With("al_relation_enemy", AlRelationList(w, a, 3))
				.With("relation_type", own ? 0 : mine.Relations.TryGetValue(a.Id, out var rt) ? rt : 0)
				.With("master_relation_type", master != null && master.Id != mine.Id && mine.Relations.TryGetValue(master.Id, out var mrt) ? mrt : 0);
		}

		[Route("AllianceCommentSet.do")]
		static Dictionary<string, object> AllianceCommentSet(Call c)
		{
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can set the comment.");
			string comment = c.Str("comment");
			AlRequire(comment.Length <= 1000, ErrAllianceBadText, "The comment is too long.");
			a.Comment = comment;
			return Ok();
		}

		[Route("AllianceNameChange.do")]
		static Dictionary<string, object> AllianceNameChange(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can rename the alliance.");
			string name = AlText(c, "name", AllianceNameMax);
			AlRequire(!w.Alliances.Any(x => x != a && x.Name == name), ErrAllianceNameTaken, "That name is already taken.");
			a.Name = name;
			return Ok();
		}

		// 0 wait, 1 recruiting, 2 refusing, 3 invitation only; the reply gives the flag kept.
		[Route("AllianceRecruit.do")]
		static Dictionary<string, object> AllianceRecruit(Call c)
		{
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can change recruiting.");
			int flag = c.Int("flag");
			AlRequire(flag >= 0 && flag <= 3, ErrAllianceBadValue, "Unknown recruiting state.");
			a.Recruit = flag;
			return Ok().With("recruit_flg", a.Recruit);
		}

		// Spends the player's wood, stone and iron; the alliance levels up when the total reaches the next step.
		[Route("AllianceDonation.do")]
		static Dictionary<string, object> AllianceDonation(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var a = AlMine(c);
			var m = Town(c);
			Advance(c, Master(c), m);
			long wood = c.Long("wood"), stone = c.Long("stone"), iron = c.Long("iron");
			AlRequire(wood >= 0 && stone >= 0 && iron >= 0 && wood + stone + iron > 0, ErrAllianceBadValue, "Choose an amount to donate.");
			AlRequire(wood <= m.Wood && stone <= m.Stone && iron <= m.Iron, ErrAllianceShortResources, "Not enough resources.");
			m.Wood -= wood; m.Stone -= stone; m.Iron -= iron;
			long total = wood + stone + iron;
			a.DonationNow += total;
			me.Donation += total;
			while (true)
			{
				var row = w.Levels.FirstOrDefault(l => ((int?)l["level"] ?? 0) == a.Level);
				bool hasNext = w.Levels.Any(l => ((int?)l["level"] ?? 0) == a.Level + 1);
				if (row == null || !hasNext || a.DonationNow < ((long?)row["donation_next"] ?? long.MaxValue)) break;
				a.Level++;
			}
			return Ok().With("resource", AlTownResource(c));
		}

		// ============================================================ members and posts

		static Dictionary<string, object> AlMenu(IEnumerable<AlUser> users)
		{
			return Ok().With("members", users.Select(u => (object)new Dictionary<string, object> { { "user_id", u.Id }, { "name", u.Name } }).ToList());
		}

		[Route("AllianceMember.do")]
		static Dictionary<string, object> AllianceMember(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			var a = c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : mine;
			bool own = a.Id == mine.Id;
			long now = c.State.Now;
			var ranked = w.Users.Values.OrderByDescending(u => u.Score).ThenBy(u => u.Id).Select(u => u.Id).ToList();
			var members = w.Members(a).Select(u => (object)new Dictionary<string, object>
			{
				{ "user_id", u.Id }, { "user_name", u.Name }, { "score_alliance", u.Donation }, { "rank_user", ranked.IndexOf(u.Id) + 1 },
				{ "score_user", u.Score }, { "donation", u.Donation }, { "town_num", u.TownNum },
				{ "is_connect", u.LastSeen > 0 && now - u.LastSeen < 600 ? 1 : 0 }, { "town_visible", own ? 1 : 0 },
				{ "castle_field_id", AlFieldId(u.Lx, u.Ly) }, { "castle_lx", u.Lx }, { "castle_ly", u.Ly }, { "arena_award_grade", 0 },
			}).ToList();
			return Ok().With("members", members).With("leader_user_id", a.LeaderId).With("subleader_user_id", a.SubleaderId)
				.With("connect_enable", own ? 1 : 0);
		}

		[Route("AllianceSubleaderMenu.do")]
		static Dictionary<string, object> AllianceSubleaderMenu(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can choose the sub-leader.");
			return AlMenu(w.Members(a).Where(u => u.Id != a.LeaderId && u.Id != a.SubleaderId));
		}

		[Route("AllianceSubleaderSet.do")]
		static Dictionary<string, object> AllianceSubleaderSet(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can choose the sub-leader.");
			int id = c.Int("user_id");
			AlRequire(id != a.LeaderId && w.Users.TryGetValue(id, out var u) && u.AllianceId == a.Id, ErrAllianceNoMember, "That player is not a member.");
			a.SubleaderId = id;
			return Ok();
		}

		[Route("AllianceSubleaderClear.do")]
		static Dictionary<string, object> AllianceSubleaderClear(Call c)
		{
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can dismiss the sub-leader.");
			AlRequire(a.SubleaderId != 0, ErrAllianceNoMember, "There is no sub-leader.");
			a.SubleaderId = 0;
			return Ok();
		}

		[Route("AllianceMemberBanishMenu.do")]
		static Dictionary<string, object> AllianceMemberBanishMenu(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, me), ErrAllianceNotPermitted, "Only the leader or sub-leader can banish.");
			return AlMenu(w.Members(a).Where(u => u.Id != a.LeaderId && u.Id != me.Id));
		}

		[Route("AllianceMemberBanishExec.do")]
		static Dictionary<string, object> AllianceMemberBanishExec(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, me), ErrAllianceNotPermitted, "Only the leader or sub-leader can banish.");
			int id = c.Int("user_id");
			AlRequire(id != a.LeaderId && id != me.Id && w.Users.TryGetValue(id, out var u) && u.AllianceId == a.Id, ErrAllianceNoMember, "That player cannot be banished.");
			w.MoveUser(w.Users[id], 0);
			return Ok();
		}

		[Route("AllianceLeaderMenu.do")]
		static Dictionary<string, object> AllianceLeaderMenu(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can hand over the leadership.");
			return AlMenu(w.Members(a).Where(u => u.Id != a.LeaderId));
		}

		// The handover is pending for the seed's leader_change_sec (0: at once), shown on the manage page meanwhile.
		[Route("AllianceLeaderChangeReq.do")]
		static Dictionary<string, object> AllianceLeaderChangeReq(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can hand over the leadership.");
			int id = c.Int("user_id");
			AlRequire(id != a.LeaderId && w.Users.TryGetValue(id, out var u) && u.AllianceId == a.Id, ErrAllianceNoMember, "That player is not a member.");
			a.LeaderChangeTo = id;
			a.LeaderChangeTm = c.State.Now + w.LeaderChangeSec;
			w.Tick(c.State.Now);
			return Ok();
		}

		[Route("AllianceLeaveReq.do")]
		static Dictionary<string, object> AllianceLeaveReq(Call c)
		{
			var me = AlMe(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId != me.Id, ErrAllianceLeaderCannotLeave, "The leader cannot leave. Hand over the leadership first.");
			AlRequire(!a.LeaveReqs.Any(r => r.Id == me.Id), ErrAllianceAlreadyRequested, "Your request to leave is already pending.");
			a.LeaveReqs.Add(new AlRequest { Id = me.Id, State = c.Int("state"), Tm = c.State.Now });
			return Ok();
		}

		[Route("AllianceLeaveReqCancel.do")]
		static Dictionary<string, object> AllianceLeaveReqCancel(Call c)
		{
			var me = AlMe(c);
			AlRequire(AlMine(c).LeaveReqs.RemoveAll(r => r.Id == me.Id) > 0, ErrAllianceNoRequest, "You have no pending request to leave.");
			return Ok();
		}

		[Route("AllianceLeaveReqAccept.do")]
		static Dictionary<string, object> AllianceLeaveReqAccept(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can answer requests.");
			int id = c.Int("id");
			AlRequire(a.LeaveReqs.Any(r => r.Id == id), ErrAllianceNoRequest, "That request is no longer pending.");
			w.MoveUser(w.Users[id], 0);
			return Ok();
		}

		[Route("AllianceLeaveReqDeny.do")]
		static Dictionary<string, object> AllianceLeaveReqDeny(Call c)
		{
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can answer requests.");
			int id = c.Int("id");
			AlRequire(a.LeaveReqs.RemoveAll(r => r.Id == id) > 0, ErrAllianceNoRequest, "That request is no longer pending.");
			return Ok();
		}

		[Route("AllianceJoinReqAccept.do")]
		static Dictionary<string, object> AllianceJoinReqAccept(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can answer requests.");
			int id = c.Int("id");
			AlRequire(a.JoinReqs.Any(r => r.Id == id) && w.Users.ContainsKey(id), ErrAllianceNoRequest, "That request is no longer pending.");
			AlRequire(w.Members(a).Count() < w.MemberMax(a), ErrAllianceFull, "The alliance is full.");
			w.MoveUser(w.Users[id], a.Id);
			return Ok();
		}

		[Route("AllianceJoinReqDeny.do")]
		static Dictionary<string, object> AllianceJoinReqDeny(Call c)
		{
			var a = AlMine(c);
			AlRequire(AlIsStaff(a, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can answer requests.");
			int id = c.Int("id");
			AlRequire(a.JoinReqs.RemoveAll(r => r.Id == id) > 0, ErrAllianceNoRequest, "That request is no longer pending.");
			return Ok();
		}

		// The player asks to join alliance_id (one pending join request at a time).
		[Route("AllianceJoinReq.do")]
		static Dictionary<string, object> AllianceJoinReq(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t != mine, ErrAllianceBadValue, "You are already in that alliance.");
			AlRequire(!w.Alliances.Any(a => a.JoinReqs.Any(r => r.Id == me.Id)), ErrAllianceAlreadyRequested, "You already have a pending join request.");
			AlRequire(t.Recruit == 1, ErrAllianceNotPermitted, "That alliance is not recruiting.");
			t.JoinReqs.Add(new AlRequest { Id = me.Id, Comment = c.Str("comment"), Tm = c.State.Now });
			return Ok();
		}

		// Withdraws the player's own pending join request, wherever it is.
		[Route("AllianceJoinReqCancel.do")]
		static Dictionary<string, object> AllianceJoinReqCancel(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			AlRequire(w.Alliances.Sum(a => a.JoinReqs.RemoveAll(r => r.Id == me.Id)) > 0, ErrAllianceNoRequest, "You have no pending join request.");
			return Ok();
		}

		// ============================================================ invitations (alliance to alliance)

		// The viewer's alliance invites alliance_id to become its subordinate; state and comment are kept with it.
		[Route("AllianceInviteReq.do")]
		static Dictionary<string, object> AllianceInviteReq(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			AlRequire(AlIsStaff(mine, me), ErrAllianceNotPermitted, "Only the leader or sub-leader can invite.");
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t != mine, ErrAllianceBadValue, "You cannot invite your own alliance.");
			AlRequire(t.MasterId != mine.Id && !t.InviteReqs.Any(r => r.FromAlliance == mine.Id), ErrAllianceAlreadyRequested, "Already invited.");
			t.InviteReqs.Add(new AlRequest { Id = mine.LeaderId, FromAlliance = mine.Id, State = c.Int("state"), Comment = c.Str("comment"), Tm = c.State.Now });
			return Ok();
		}

		[Route("AllianceInviteReqCancel.do")]
		static Dictionary<string, object> AllianceInviteReqCancel(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(AlIsStaff(mine, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can withdraw invitations.");
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t.InviteReqs.RemoveAll(r => r.FromAlliance == mine.Id) > 0, ErrAllianceNoRequest, "There is no invitation to withdraw.");
			return Ok();
		}

		// id names the invitation by the inviting alliance's leader (the id the manage page lists it with).
		[Route("AllianceInviteReqAccept.do")]
		static Dictionary<string, object> AllianceInviteReqAccept(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(mine.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can answer invitations.");
			var inv = mine.InviteReqs.FirstOrDefault(r => r.Id == c.Int("id"));
			AlRequire(inv != null && w.Find(inv.FromAlliance) != null, ErrAllianceNoRequest, "That invitation is no longer pending.");
			// No circles: the inviter may not already stand under this alliance.
			for (var x = w.Find(inv.FromAlliance); x != null; x = w.Find(x.MasterId))
				AlRequire(x != mine, ErrAllianceBadValue, "That alliance is under yours.");
			mine.InviteReqs.Remove(inv);
			mine.MasterId = inv.FromAlliance;
			return Ok();
		}

		[Route("AllianceInviteReqDeny.do")]
		static Dictionary<string, object> AllianceInviteReqDeny(Call c)
		{
			var mine = AlMine(c);
			AlRequire(mine.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can answer invitations.");
			int id = c.Int("id");
			AlRequire(mine.InviteReqs.RemoveAll(r => r.Id == id) > 0, ErrAllianceNoRequest, "That invitation is no longer pending.");
			return Ok();
		}

		// ============================================================ manage page

		static Dictionary<string, object> AlRequestEntry(AlWorld w, AlRequest r, bool byAlliance, string type, string accept, string deny)
		{
			var al = w.Find(byAlliance ? r.FromAlliance : (w.Users.TryGetValue(r.Id, out var u0) ? u0.AllianceId : 0));
			w.Users.TryGetValue(r.Id, out var u);
			string name = byAlliance ? al?.Name ?? string.Empty : u?.Name ?? string.Empty;
			return new Dictionary<string, object>
			{
				{ "id", r.Id }, { "alliance_id", al?.Id ?? 0 }, { "name", name }, { "str_type", type }, { "level", al?.Level ?? 1 },
				{ "lx", byAlliance ? al?.Lx ?? 0 : u?.Lx ?? 0 }, { "ly", byAlliance ? al?.Ly ?? 0 : u?.Ly ?? 0 }, { "comment", r.Comment },
				{ "str_dialog", string.Format(accept, name) }, { "str_dialog_deny", string.Format(deny, name) },
			};
		}

		[Route("AllianceManage.do")]
		static Dictionary<string, object> AllianceManage(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			var a = c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : mine;
			AlRequire(a == mine, ErrAllianceNotPermitted, "You can only manage your own alliance.");
			bool staff = AlIsStaff(a, me);
			bool leader = a.LeaderId == me.Id;
			var empty = new List<object>();
			return Ok().With("is_leader", leader ? 1 : 0).With("is_sub_leader", a.SubleaderId == me.Id ? 1 : 0)
				.With("subleader_exist", a.SubleaderId != 0 ? 1 : 0).With("member_num", w.Members(a).Count()).With("recruit_flg", a.Recruit)
				.With("is_leave_req", a.LeaveReqs.Any(r => r.Id == me.Id) ? 1 : 0)
				.With("is_leader_change", a.LeaderChangeTo != 0 ? 1 : 0).With("leader_change_name", w.UserName(a.LeaderChangeTo))
				.With("leader_change_tm", (int)Math.Min(int.MaxValue, a.LeaderChangeTm))
				.With("bbs_join_req_list", leader ? a.BbsJoinReqs.Select(r => (object)AlRequestEntry(w, r, true, "Board request",
					"Let {0} share your recruitment board?", "Refuse the board request of {0}?")).ToList() : empty)
				.With("join_req_list", staff ? a.JoinReqs.Select(r => (object)AlRequestEntry(w, r, false, "Join request",
					"Accept {0} into the alliance?", "Refuse the join request of {0}?")).ToList() : empty)
				.With("leave_req_list", staff ? a.LeaveReqs.Select(r => (object)AlRequestEntry(w, r, false, "Leave request",
					"Let {0} leave the alliance?", "Refuse the leave request of {0}?")).ToList() : empty)
				.With("invite_req_list", leader ? a.InviteReqs.Select(r => (object)AlRequestEntry(w, r, true, "Invitation",
					"Join {0} as its subordinate alliance?", "Refuse the invitation of {0}?")).ToList() : empty);
		}

		[Route("AllianceManageRelation.do")]
		static Dictionary<string, object> AllianceManageRelation(Call c)
		{
			var w = AlW(c);
			var a = c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : AlMine(c);
			Func<int, List<object>> list = type => a.Relations.Where(r => r.Value == type).OrderBy(r => r.Key).Select((r, i) =>
			{
				var x = w.Find(r.Key);
				return (object)new Dictionary<string, object>
				{
					{ "idx", i + 1 }, { "alliance_id", r.Key }, { "nation", x?.Nation ?? 0 }, { "level", x?.Level ?? 0 }, { "lx", x?.Lx ?? 0 },
					{ "ly", x?.Ly ?? 0 }, { "member_num", x != null ? w.Members(x).Count() : 0 }, { "name", x?.Name ?? string.Empty },
					{ "del_flg", x != null ? 0 : 1 },
				};
			}).ToList();
			return Ok().With("al_relation_friendly", list(1)).With("al_relation_inviolability", list(2)).With("al_relation_enemy", list(3));
		}

		// Sets the viewer's alliance's relation toward alliance_id: 0 none, 1 friendship, 2 non-aggression, 3 hostility.
		[Route("AllianceManageRelationAccept.do")]
		static Dictionary<string, object> AllianceManageRelationAccept(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(AlIsStaff(mine, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can set relations.");
			var t = AlFind(w, c.Int("alliance_id"));
			int type = c.Int("relation_type");
			AlRequire(t != mine && type >= 0 && type <= 3, ErrAllianceBadValue, "That relation cannot be set.");
			if (type == 0) mine.Relations.Remove(t.Id); else mine.Relations[t.Id] = type;
			return Ok();
		}

		[Route("AllianceManageSlave.do")]
		static Dictionary<string, object> AllianceManageSlave(Call c)
		{
			var w = AlW(c);
			var a = c.Form.ContainsKey("alliance_id") && c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : AlMine(c);
			var slaves = w.Alliances.Where(x => x.MasterId == a.Id).OrderBy(x => x.Id).ToList();
			int pageMax = AlPageMax(slaves.Count, w.PageSize), page = AlPage(c.Int("page"), pageMax);
			var rows = slaves.Select((x, i) => new { x, i }).Skip((page - 1) * w.PageSize).Take(w.PageSize).Select(p => (object)new Dictionary<string, object>
			{
				{ "idx", p.i + 1 }, { "alliance_id", p.x.Id }, { "name", p.x.Name }, { "level", p.x.Level }, { "member_num", w.Members(p.x).Count() },
				// Guess: what a subordinate yields is 100 a member per level.
				{ "material", 100 * p.x.Level * w.Members(p.x).Count() },
				{ "lx", p.x.Lx }, { "ly", p.x.Ly }, { "field_id", AlFieldId(p.x.Lx, p.x.Ly) }, { "nation", p.x.Nation },
			}).ToList();
			return Ok().With("page", page).With("page_max", pageMax).With("slaves", rows);
		}

		[Route("AllianceManageSlaveRelease.do")]
		static Dictionary<string, object> AllianceManageSlaveRelease(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(mine.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can release subordinates.");
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t.MasterId == mine.Id, ErrAllianceNoRequest, "That alliance is not your subordinate.");
			t.MasterId = 0;
			return Ok();
		}

		/// <summary>One page of the dungeons (towers) a holds, with the counts per level (group_num a's, my_num the viewer's alliance's).</summary>
		static Dictionary<string, object> AlDungeonPage(AlWorld w, Alli a, Alli mine, bool releaseEnable, int page)
		{
			int pageMax = AlPageMax(a.Dungeons.Count, w.PageSize);
			page = AlPage(page, pageMax);
			var rows = a.Dungeons.Skip((page - 1) * w.PageSize).Take(w.PageSize).Select(d =>
			{
				int lx = (int?)d["lx"] ?? 0, ly = (int?)d["ly"] ?? 0;
				return (object)new Dictionary<string, object> { { "field_id", AlFieldId(lx, ly) }, { "dungeon_id", (int?)d["dungeon_id"] ?? 0 },
					{ "name", (string)d["name"] ?? string.Empty }, { "level", (int?)d["level"] ?? 1 }, { "lx", lx }, { "ly", ly } };
			}).ToList();
			var levels = a.Dungeons.GroupBy(d => (int?)d["level"] ?? 1).OrderBy(g => g.Key)
				.Select(g => (object)new Dictionary<string, object> { { "level", g.Key }, { "group_num", g.Count() },
					{ "my_num", mine.Dungeons.Count(d => ((int?)d["level"] ?? 1) == g.Key) } }).ToList();
			return Ok().With("release_enable", releaseEnable ? 1 : 0).With("page", page).With("page_max", pageMax)
				.With("dungeons", rows).With("levels", levels).With("dungeon_total", a.Dungeons.Count).With("my_dungeon_total", mine.Dungeons.Count);
		}

		// The dungeons (towers) of alliance_id (the viewer's own when absent), a page at a time; only the own alliance's leader may release.
		[Route("AllianceManageDungeon.do")]
		static Dictionary<string, object> AllianceManageDungeon(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			var a = c.Form.ContainsKey("alliance_id") && c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : mine;
			return AlDungeonPage(w, a, mine, a == mine && mine.LeaderId == AlMe(c).Id, c.Int("page"));
		}

		// Gives up one of the alliance's dungeons; answers with the dungeon page as it is afterwards.
		[Route("AllianceManageDungeonRelease.do")]
		static Dictionary<string, object> AllianceManageDungeonRelease(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			bool leader = mine.LeaderId == AlMe(c).Id;
			AlRequire(leader, ErrAllianceNotPermitted, "Only the leader can release dungeons.");
			int id = c.Int("dungeon_id");
			AlRequire(mine.Dungeons.RemoveAll(d => ((int?)d["dungeon_id"] ?? 0) == id) > 0, ErrAllianceNoRequest, "The alliance holds no such dungeon.");
			return AlDungeonPage(w, mine, mine, leader, 1);
		}

		[Route("AllianceNationRegionList.do")]
		static Dictionary<string, object> AllianceNationRegionList(Call c)
		{
			var w = AlW(c);
			AlMe(c);
			return Ok().With("region_list", w.Regions.Select(r => (object)new Dictionary<string, object>
				{ { "id", (int?)r["id"] ?? 0 }, { "name", (string)r["name"] ?? string.Empty } }).ToList());
		}

		// The nations of region_id, as the seed's "nations" give them.
		[Route("AllianceNationList.do")]
		static Dictionary<string, object> AllianceNationList(Call c)
		{
			var w = AlW(c);
			AlMe(c);
			int region = c.Int("region_id");
			return Ok().With("nation_list", w.Nations.Where(n => ((int?)n["region"] ?? 0) == region).Select(n => (object)new Dictionary<string, object>
				{ { "id", (int?)n["id"] ?? 0 }, { "name", (string)n["name"] ?? string.Empty } }).ToList());
		}

		// Sets the nation of the viewer's alliance (its leader only).
		[Route("AllianceNationRegist.do")]
		static Dictionary<string, object> AllianceNationRegist(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			AlRequire(a.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can choose the nation.");
			int id = c.Int("nation_id");
			AlRequire(w.Nations.Any(n => ((int?)n["id"] ?? 0) == id), ErrAllianceBadValue, "There is no such nation.");
			a.Nation = id;
			return Ok();
		}

		// The viewer's alliance's war log, newest first.
		[Route("WarSummaryList.do")]
		static Dictionary<string, object> WarSummaryList(Call c)
		{
			var w = AlW(c);
			var a = AlMine(c);
			var logs = a.WarLog.OrderByDescending(l => l.Tm).ThenByDescending(l => l.Id).ToList();
			int pageMax = AlPageMax(logs.Count, w.PageSize), page = AlPage(c.Int("page"), pageMax);
			return Ok().With("page_current", page).With("page_max", pageMax).With("messages", logs.Skip((page - 1) * w.PageSize).Take(w.PageSize)
				.Select(l => (object)new Dictionary<string, object> { { "msg_id", l.Id }, { "timestamp", l.Tm * 1000 }, { "msg", l.Msg } }).ToList());
		}

		// ============================================================ boards (shared)

		/// <summary>The threads the viewer sees on a board: their own alliance's on the alliance board, all on the others.</summary>
		static IEnumerable<BbsThread> BbsThreads(Call c, BoardKind kind)
		{
			var list = AlW(c).Boards[kind];
			if (kind != BoardKind.Alliance) return list;
			int mine = AlMine(c).Id;
			return list.Where(t => t.OwnerAlliance == mine);
		}

		static BbsThread BbsFindThread(Call c, BoardKind kind, int id)
		{
			var t = BbsThreads(c, kind).FirstOrDefault(x => x.Id == id);
			AlRequire(t != null, ErrBbsNoThread, "That thread no longer exists.");
			return t;
		}

		static bool BbsMayDeleteThread(Call c, BoardKind kind, BbsThread t)
		{
			var me = AlMe(c);
			if (t.CreatorId == me.Id) return true;
			if (kind == BoardKind.World) return false;
			var owner = AlW(c).Find(t.OwnerAlliance);
			return owner != null && AlIsStaff(owner, me);
		}

		static bool BbsMayDeleteMessage(Call c, BoardKind kind, BbsThread t, BbsMsg m)
		{
			var me = AlMe(c);
			if (m.UserId == me.Id) return true;
			if (kind == BoardKind.World) return false;
			var w = AlW(c);
			var owner = w.Find(t.OwnerAlliance);
			var poster = w.Find(m.AllianceId);
			return (owner != null && AlIsStaff(owner, me)) || (kind == BoardKind.Join && poster != null && AlIsStaff(poster, me));
		}

		/// <summary>Whether the viewer's alliance takes part in a recruitment thread (its owner, or sharing it).</summary>
		static bool BbsJoinEnabled(Call c, BbsThread t)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			var owner = w.Find(t.OwnerAlliance);
			return owner != null && (owner == mine || owner.BbsShared.Any(r => r.FromAlliance == mine.Id));
		}

		static Dictionary<string, object> BbsList(Call c, BoardKind kind)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			var threads = BbsThreads(c, kind).OrderByDescending(t => t.Last.Tm).ThenByDescending(t => t.Last.Id).Select(t =>
			{
				var d = new Dictionary<string, object>
				{
					{ "thread_id", t.Id }, { "subject", t.Subject }, { "response_count", t.Messages.Count - 1 }, { "update_tm", t.Last.Tm * 1000 },
					{ "update_user_name", t.Last.UserName }, { "create_tm", t.CreateTm * 1000 }, { "create_user_name", t.CreatorName },
					{ "del_enable_flg", BbsMayDeleteThread(c, kind, t) ? 1 : 0 },
				};
				if (kind == BoardKind.Join)
				{
					d["update_alliance_name"] = t.Last.AllianceName;
					d["alliance_enable_flg"] = BbsJoinEnabled(c, t) ? 1 : 0;
				}
				return (object)d;
			}).ToList();
			return Ok().With("threads", threads).With("is_leader", mine.LeaderId == me.Id ? 1 : 0);
		}

		static Dictionary<string, object> BbsPage(Call c, BoardKind kind)
		{
			var w = AlW(c);
			var t = BbsFindThread(c, kind, c.Int("thread_id"));
			int pageMax = AlPageMax(t.Messages.Count, w.PageSize), page = AlPage(c.Int("page"), pageMax);
			var msgs = t.Messages.Skip((page - 1) * w.PageSize).Take(w.PageSize).Select(m =>
			{
				// The alliance board reads msg_idt, the other two msg_id: both are sent.
				var d = new Dictionary<string, object>
				{
					{ "msg_id", m.Id }, { "msg_idt", m.Id }, { "seq", m.Seq }, { "body", m.Body }, { "create_tm", m.Tm * 1000 },
					{ "create_user_id", m.UserId }, { "create_user_name", m.UserName }, { "del_enable_flg", BbsMayDeleteMessage(c, kind, t, m) ? 1 : 0 },
				};
				if (kind == BoardKind.Alliance && m.ReportId > 0) d["report_id"] = m.ReportId;
				if (kind == BoardKind.Join)
				{
					d["create_alliance_id"] = m.AllianceId;
					d["create_alliance_name"] = m.AllianceName;
					d["alliance_enable_flg"] = w.Find(m.AllianceId) != null ? 1 : 0;
				}
				return (object)d;
			}).ToList();
			return Ok().With("thread_id", t.Id).With("subject", t.Subject).With("page_current", page).With("page_max", pageMax)
				.With("del_enable_flg", BbsMayDeleteThread(c, kind, t) ? 1 : 0).With("messages", msgs);
		}

		static Dictionary<string, object> BbsNew(Call c, BoardKind kind)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var mine = AlMine(c);
			if (kind == BoardKind.Join)
			{
				AlRequire(AlIsStaff(mine, me), ErrAllianceNotPermitted, "Only the leader or sub-leader can post a recruitment thread.");
			}
			string subject = AlText(c, "subject", BbsSubjectMax);
			string body = AlText(c, "body", BbsBodyMax);
			var t = w.AddThread(kind, mine.Id, me, subject, body, kind == BoardKind.Alliance ? c.Long("report_id") : 0, c.State.Now);
			return Ok().With("thread_id", t.Id);
		}

		static Dictionary<string, object> BbsRes(Call c, BoardKind kind)
		{
			var w = AlW(c);
			var me = AlMe(c);
			AlMine(c);
			var t = BbsFindThread(c, kind, c.Int("thread_id"));
			string body = AlText(c, "body", BbsBodyMax);
			var m = w.AddMessage(t, me, body, kind == BoardKind.Alliance ? c.Long("report_id") : 0, c.State.Now);
			return Ok().With("thread_id", t.Id).With("msg_id", m.Id);
		}

		static Dictionary<string, object> BbsDeleteThread(Call c, BoardKind kind)
		{
			var t = BbsFindThread(c, kind, c.Int("thread_id"));
			AlRequire(BbsMayDeleteThread(c, kind, t), ErrAllianceNotPermitted, "You cannot delete this thread.");
			AlW(c).Boards[kind].Remove(t);
			return Ok();
		}

		static Dictionary<string, object> BbsDeleteMessage(Call c, BoardKind kind)
		{
			int id = c.Int("msg_id");
			var t = BbsThreads(c, kind).FirstOrDefault(x => x.Messages.Any(m => m.Id == id));
			AlRequire(t != null, ErrBbsNoMessage, "That message no longer exists.");
			var msg = t.Messages.First(m => m.Id == id);
			AlRequire(BbsMayDeleteMessage(c, kind, t, msg), ErrAllianceNotPermitted, "You cannot delete this message.");
			t.Messages.Remove(msg);
			// A thread with no message left goes too.
			if (t.Messages.Count == 0) AlW(c).Boards[kind].Remove(t);
			return Ok();
		}

		static BbsMsg BbsFindMessage(Call c, BoardKind kind)
		{
			var t = BbsFindThread(c, kind, c.Int("thread_id"));
			var m = t.Messages.FirstOrDefault(x => x.Id == c.Int("message_id"));
			AlRequire(m != null, ErrBbsNoMessage, "That message no longer exists.");
			return m;
		}

		// No translation service here: the text comes back as it was written.
		static Dictionary<string, object> BbsTranslate(Call c, BoardKind kind)
		{
			return Ok().With("body", BbsFindMessage(c, kind).Body);
		}

		[Route("AllianceBbs.do")] static Dictionary<string, object> AllianceBbs(Call c) { return BbsList(c, BoardKind.Alliance); }
		[Route("AllianceBbsThread.do")] static Dictionary<string, object> AllianceBbsThread(Call c) { return BbsPage(c, BoardKind.Alliance); }
		[Route("AllianceBbsNewThread.do")] static Dictionary<string, object> AllianceBbsNewThread(Call c) { return BbsNew(c, BoardKind.Alliance); }
		[Route("AllianceBbsRes.do")] static Dictionary<string, object> AllianceBbsRes(Call c) { return BbsRes(c, BoardKind.Alliance); }
		[Route("AllianceBbsDeleteThread.do")] static Dictionary<string, object> AllianceBbsDeleteThread(Call c) { return BbsDeleteThread(c, BoardKind.Alliance); }
		[Route("AllianceBbsDeleteMessage.do")] static Dictionary<string, object> AllianceBbsDeleteMessage(Call c) { return BbsDeleteMessage(c, BoardKind.Alliance); }
		[Route("AllianceBbsTranslate.do")] static Dictionary<string, object> AllianceBbsTranslate(Call c) { return BbsTranslate(c, BoardKind.Alliance); }

		[Route("JoinBbs.do")] static Dictionary<string, object> JoinBbs(Call c) { return BbsList(c, BoardKind.Join); }
		[Route("JoinBbsThread.do")] static Dictionary<string, object> JoinBbsThread(Call c) { return BbsPage(c, BoardKind.Join); }
		[Route("JoinBbsNewThread.do")] static Dictionary<string, object> JoinBbsNewThread(Call c) { return BbsNew(c, BoardKind.Join); }
		[Route("JoinBbsRes.do")] static Dictionary<string, object> JoinBbsRes(Call c) { return BbsRes(c, BoardKind.Join); }
		[Route("JoinBbsDeleteThread.do")] static Dictionary<string, object> JoinBbsDeleteThread(Call c) { return BbsDeleteThread(c, BoardKind.Join); }
		[Route("JoinBbsDeleteMessage.do")] static Dictionary<string, object> JoinBbsDeleteMessage(Call c) { return BbsDeleteMessage(c, BoardKind.Join); }
		[Route("JoinBbsTranslate.do")] static Dictionary<string, object> JoinBbsTranslate(Call c) { return BbsTranslate(c, BoardKind.Join); }

		[Route("WorldBbs.do")] static Dictionary<string, object> WorldBbs(Call c) { return BbsList(c, BoardKind.World); }
		[Route("WorldBbsThread.do")] static Dictionary<string, object> WorldBbsThread(Call c) { return BbsPage(c, BoardKind.World); }
		[Route("WorldBbsNewThread.do")] static Dictionary<string, object> WorldBbsNewThread(Call c) { return BbsNew(c, BoardKind.World); }
		[Route("WorldBbsRes.do")] static Dictionary<string, object> WorldBbsRes(Call c) { return BbsRes(c, BoardKind.World); }
		[Route("WorldBbsDeleteThread.do")] static Dictionary<string, object> WorldBbsDeleteThread(Call c) { return BbsDeleteThread(c, BoardKind.World); }
		[Route("WorldBbsDeleteMessage.do")] static Dictionary<string, object> WorldBbsDeleteMessage(Call c) { return BbsDeleteMessage(c, BoardKind.World); }
		[Route("WorldBbsTranslate.do")] static Dictionary<string, object> WorldBbsTranslate(Call c) { return BbsTranslate(c, BoardKind.World); }

		// Reports a world board message to the operators; a message is reported once per player.
		[Route("WorldBbsNotice.do")]
		static Dictionary<string, object> WorldBbsNotice(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var m = BbsFindMessage(c, BoardKind.World);
			AlRequire(!w.Reports.Any(r => r[0] == me.Id && r[1] == m.Id), ErrAllianceAlreadyRequested, "You have already reported this message.");
			w.Reports.Add(new[] { me.Id, m.Id });
			return Ok();
		}

		// ============================================================ sharing a recruitment thread

		// The viewer's alliance asks to share alliance_id's recruitment thread.
		[Route("BbsJoinReq.do")]
		static Dictionary<string, object> BbsJoinReq(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(AlIsStaff(mine, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can ask.");
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t != mine, ErrAllianceBadValue, "That is your own board.");
			AlRequire(!t.BbsShared.Any(r => r.FromAlliance == mine.Id) && !t.BbsJoinReqs.Any(r => r.FromAlliance == mine.Id),
				ErrAllianceAlreadyRequested, "Already requested.");
			t.BbsJoinReqs.Add(new AlRequest { Id = mine.LeaderId, FromAlliance = mine.Id, Comment = c.Str("comment"), Tm = c.State.Now });
			return Ok();
		}

		[Route("BbsJoinReqCancel.do")]
		static Dictionary<string, object> BbsJoinReqCancel(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(AlIsStaff(mine, AlMe(c)), ErrAllianceNotPermitted, "Only the leader or sub-leader can withdraw.");
			var t = AlFind(w, c.Int("alliance_id"));
			AlRequire(t.BbsJoinReqs.RemoveAll(r => r.FromAlliance == mine.Id) > 0, ErrAllianceNoRequest, "There is no request to withdraw.");
			return Ok();
		}

		// alliance_id names the requesting alliance.
		[Route("BbsJoinReqAccept.do")]
		static Dictionary<string, object> BbsJoinReqAccept(Call c)
		{
			var w = AlW(c);
			var mine = AlMine(c);
			AlRequire(mine.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can answer board requests.");
			int from = c.Int("alliance_id");
			AlRequire(mine.BbsJoinReqs.RemoveAll(r => r.FromAlliance == from) > 0 && w.Find(from) != null, ErrAllianceNoRequest, "That request is no longer pending.");
			mine.BbsShared.Add(new AlRequest { Id = w.Find(from).LeaderId, FromAlliance = from, Tm = c.State.Now });
			return Ok();
		}

		[Route("BbsJoinReqDeny.do")]
		static Dictionary<string, object> BbsJoinReqDeny(Call c)
		{
			var mine = AlMine(c);
			AlRequire(mine.LeaderId == AlMe(c).Id, ErrAllianceNotPermitted, "Only the leader can answer board requests.");
			int from = c.Int("alliance_id");
			AlRequire(mine.BbsJoinReqs.RemoveAll(r => r.FromAlliance == from) > 0, ErrAllianceNoRequest, "That request is no longer pending.");
			return Ok();
		}

		// The alliances sharing a recruitment thread, with the time each joined.
		[Route("BbsJoinList.do")]
		static Dictionary<string, object> BbsJoinList(Call c)
		{
			var w = AlW(c);
			var t = BbsFindThread(c, BoardKind.Join, c.Int("thread_id"));
			var owner = w.Find(t.OwnerAlliance);
			var rows = (owner?.BbsShared ?? new List<AlRequest>()).Where(r => w.Find(r.FromAlliance) != null).Select(r => (object)new Dictionary<string, object>
				{ { "alliance_name", w.Find(r.FromAlliance).Name }, { "create_tm", r.Tm * 1000 } }).ToList();
			return Ok().With("join_lists", rows);
		}

		[Route("BbsJoinManage.do")]
		static Dictionary<string, object> BbsJoinManage(Call c)
		{
			var w = AlW(c);
			var a = c.Int("alliance_id") > 0 ? AlFind(w, c.Int("alliance_id")) : AlMine(c);
			var shared = a.BbsShared.Select(r => w.Find(r.FromAlliance)).Where(x => x != null).ToList();
			int pageMax = AlPageMax(shared.Count, w.PageSize), page = AlPage(c.Int("page"), pageMax);
			var rows = shared.Select((x, i) => new { x, i }).Skip((page - 1) * w.PageSize).Take(w.PageSize).Select(p => (object)new Dictionary<string, object>
			{
				{ "idx", p.i + 1 }, { "alliance_id", p.x.Id }, { "name", p.x.Name }, { "level", p.x.Level }, { "field_id", AlFieldId(p.x.Lx, p.x.Ly) },
				{ "lx", p.x.Lx }, { "ly", p.x.Ly }, { "member_num", w.Members(p.x).Count() },
			}).ToList();
			return Ok().With("page_current", page).With("page_max", pageMax).With("join_lists", rows);
		}

		// Ends the sharing of alliance_id's thread with join_alliance_id: the owner's leader, or the sharer's leader leaving it.
		[Route("BbsJoinRelease.do")]
		static Dictionary<string, object> BbsJoinRelease(Call c)
		{
			var w = AlW(c);
			var me = AlMe(c);
			var owner = AlFind(w, c.Int("alliance_id"));
			int joined = c.Int("join_alliance_id");
			var sharer = w.Find(joined);
			AlRequire(owner.LeaderId == me.Id || (sharer != null && sharer.LeaderId == me.Id), ErrAllianceNotPermitted, "Only a leader of either alliance can end the sharing.");
			AlRequire(owner.BbsShared.RemoveAll(r => r.FromAlliance == joined) > 0, ErrAllianceNoRequest, "That alliance does not share the board.");
			return Ok();
		}
	}
}
