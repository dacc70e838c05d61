// Stand-in for the game's server: the shop area (packs / gacha, monster box, presents, auction, mail,
// profile, history book, commander awakening, action-game items). Every answer is computed from the
// posted form and the in-memory state: the shared part "shop" (made from the seed's "shop" section) and
// each account's own part "shop" (made from seed "shop.account" on first use).
// Paid currency (CP) never pays for anything here: a CP price answers ShopErrNotEnoughCp.
// Repeated form fields (present_id, hold_idx, to, address, mail_id, uniq_id, material_id ...) are read
// as a comma-joined value, see ShopInts / ShopStrs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class Api
	{
		// ---- error codes. 1100s: fatal in the client (malformed request); 10000+: non-fatal (the player is told why).
		public const int ShopErrBadPack = 1101;				// fatal: no pack of that id
		public const int ShopErrBadButton = 1102;			// fatal: the pack has no such button (idx)
		public const int ShopErrNotEnoughTicket = 10001;
		public const int ShopErrNotEnoughCrystal = 10002;
		public const int ShopErrNotEnoughCp = 10003;		// paid purchases never succeed
		public const int ShopErrBoxFull = 10004;			// monster box has no room
		public const int ShopErrNoMonster = 10005;			// no such owned monster / item / commander
		public const int ShopErrNoPresent = 10006;
		public const int ShopErrBoxEmpty = 10007;			// box pack has too few cards left
		public const int ShopErrNoSelection = 10008;		// no selection draw in progress
		public const int ShopErrNoRetry = 10009;			// no retries left / too many held
		public const int ShopErrNoAuction = 10010;			// no such lot, or it has ended
		public const int ShopErrBidTooLow = 10011;
		public const int ShopErrOwnLot = 10012;
		public const int ShopErrListed = 10013;				// the monster is up for auction
		public const int ShopErrNoPlayer = 10014;			// no player of that name / id
		public const int ShopErrTooMany = 10015;			// too many recipients / address book full
		public const int ShopErrBadText = 10016;			// empty or too long subject / address
		public const int ShopErrNoMail = 10017;
		public const int ShopErrNoHistoryBook = 10018;
		public const int ShopErrNotEnoughDp = 10019;
		public const int ShopErrAwakeMax = 10020;
		public const int ShopErrLocked = 10021;				// pack above the player's level
		public const int ShopErrBadPrice = 10022;
		public const int ShopErrNoMaterial = 10023;			// strengthening without a material
		public const int ShopErrNotEnoughGold = 10024;

		const int ShopPresentPage = 10;
		const int ShopMailBoxIn = 1, ShopMailBoxSent = 2;
		static readonly Random s_shopRandom = new Random();

		// ================================================================ state

		sealed class ShopWorld
		{
			public Dictionary<int, JsonObject> Catalog = new Dictionary<int, JsonObject>();
			public List<JsonObject> Packs = new List<JsonObject>();
			public JsonArray Info = new JsonArray();
			public JsonArray HistoryBooks = new JsonArray();
			public JsonObject AccountSeed = new JsonObject();
			public List<ShopLot> Lots = new List<ShopLot>();
			public int FeePercent = 5;
			public int NextAuctionId = 1, NextMailId = 1;
		}

		sealed class ShopLot
		{
			public int AuctionId, SellerId, StartPrice, BidPrice, BidNum, TopBidderId;
			public string SellerName = string.Empty;
			public long SellerUid;		// the seller's monster (0 for a seeded lot)
			public int MId;
			public long DeadlineMs;
			public HashSet<int> Bidders = new HashSet<int>();
		}

		// Skills: the monster's own once a synthesis changed them (unit edit), else null for its kind's.
		sealed class ShopMonster { public long Uid; public int MId; public int Level = 1; public int AuctionId = -1; public JsonArray Skills; }
		sealed class ShopHistory { public int MId, PackId; public string PackName; public long Ms; }
		sealed class ShopPresent { public int Id; public string Kind, Title, Desc; public int MId, Num, TicketType; }
		sealed class ShopMail
		{
			public int Id; public string From, To, Subject, Body; public List<string> ToList = new List<string>(), Cc = new List<string>(), Bcc = new List<string>();
			public int Open, Protect, Auction; public long Time;
		}
		sealed class ShopCommander { public long Uid; public int CId, Rarity, Level = 1, Awake; }
		sealed class ShopItem { public int Uid, ItemId, Category, Level = 1, Price; }
		sealed class ShopSelection { public int PackId; public List<int> MIds = new List<int>(); public List<bool> Held = new List<bool>(); public int RetriesLeft; public JsonObject Rule; }

		sealed class ShopAccount
		{
			public int Crystal, Dp, Gold, MonsterMax = 100, ActplayLevel = 1;
			public double Wood, Stone, Iron; public int ShigenMax;
			public Dictionary<int, int> Tickets = new Dictionary<int, int>();
			public List<ShopMonster> Monsters = new List<ShopMonster>();
			public long NextUid = 1001;
			public List<ShopHistory> History = new List<ShopHistory>();
			public HashSet<int> Obtained = new HashSet<int>();
			public Dictionary<int, Dictionary<int, int>> Boxes = new Dictionary<int, Dictionary<int, int>>();
			// High-low packs: the wins in a row and the last card drawn; interceptor packs: the boss's HP left.
			public Dictionary<int, int> HighLowWins = new Dictionary<int, int>(), HighLowLast = new Dictionary<int, int>(), BossHp = new Dictionary<int, int>();
			public ShopSelection Selection;
			public List<ShopPresent> Presents = new List<ShopPresent>();
			public int NextPresentId = 1;
			public List<ShopMail> Inbox = new List<ShopMail>(), Sent = new List<ShopMail>();
			public List<string> AddressBook = new List<string>();
			public JsonArray Bookmarks = new JsonArray();
			public string Comment = string.Empty;
			public List<ShopCommander> Commanders = new List<ShopCommander>();
			public int[] AwakeItems = new int[4];
			public int AwakeDp = 100, AwakeRate = 100;
			public List<ShopItem> Items = new List<ShopItem>();
			public int NextItemUid = 1;
		}

		static ShopWorld ShopW(Call c)
		{
			return c.State.Part<ShopWorld>("shop", seed =>
			{
				var w = new ShopWorld();
				var s = seed as JsonObject ?? new JsonObject();
				foreach (var m in (s["monsters"] as JsonArray) ?? new JsonArray()) w.Catalog[(int)m["m_id"]] = (JsonObject)m.DeepClone();
				foreach (var p in (s["packs"] as JsonArray) ?? new JsonArray()) w.Packs.Add((JsonObject)p.DeepClone());
				w.Info = (s["info"]?.DeepClone() as JsonArray) ?? new JsonArray();
				w.HistoryBooks = (s["history_books"]?.DeepClone() as JsonArray) ?? new JsonArray();
				w.AccountSeed = (s["account"]?.DeepClone() as JsonObject) ?? new JsonObject();
				w.FeePercent = (int?)s["auction_fee_percent"] ?? 5;
				long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				foreach (var l in (s["auctions"] as JsonArray) ?? new JsonArray())
				{
					int price = (int?)l["start_price"] ?? 1;
					w.Lots.Add(new ShopLot
					{
						AuctionId = w.NextAuctionId++, SellerName = (string)l["seller"] ?? string.Empty, MId = (int)l["m_id"],
						StartPrice = price, BidPrice = price, DeadlineMs = now + ((long?)l["hours"] ?? 24) * 3600_000L,
					});
				}
				return w;
			});
		}

		static ShopAccount ShopA(Call c) { return ShopOf(c, c.Account); }

		static ShopAccount ShopOf(Call c, Account account)
		{
			var w = ShopW(c);
			return account.Part<ShopAccount>("shop", () =>
			{
				var s = w.AccountSeed;
				var a = new ShopAccount
				{
					Crystal = (int?)s["crystal"] ?? 0, Dp = (int?)s["dp"] ?? 0, Gold = (int?)s["gold"] ?? 0,
					MonsterMax = (int?)s["monster_max"] ?? 100, ActplayLevel = (int?)s["actplay_level"] ?? 1,
					Wood = (double?)s["wood"] ?? 0, Stone = (double?)s["stone"] ?? 0, Iron = (double?)s["iron"] ?? 0,
					ShigenMax = (int?)s["shigen_max"] ?? 0, Comment = (string)s["comment"] ?? string.Empty,
					AwakeDp = (int?)s["awake_dp"] ?? 100, AwakeRate = (int?)s["awake_rate_dp"] ?? 100,
				};
				foreach (var kv in (s["tickets"] as JsonObject) ?? new JsonObject()) a.Tickets[int.Parse(kv.Key)] = (int)kv.Value;
				foreach (var m in (s["monsters"] as JsonArray) ?? new JsonArray()) ShopAddMonster(a, (int)m);
				foreach (var p in (s["presents"] as JsonArray) ?? new JsonArray())
					a.Presents.Add(new ShopPresent
					{
						Id = a.NextPresentId++, Kind = (string)p["kind"] ?? "crystal", Title = (string)p["title"] ?? string.Empty,
						Desc = (string)p["desc"] ?? string.Empty, MId = (int?)p["m_id"] ?? 0, Num = (int?)p["num"] ?? 1,
						TicketType = (int?)p["ticket_type"] ?? 1,
					});
				foreach (var m in (s["mails"] as JsonArray) ?? new JsonArray())
				{
					var mail = new ShopMail
					{
						Id = w.NextMailId++, From = (string)m["from"] ?? string.Empty, To = account.Name, Subject = (string)m["subject"] ?? string.Empty,
						Body = (string)m["body"] ?? string.Empty, Auction = (int?)m["auction"] ?? 0, Time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
					};
					mail.ToList.Add(account.Name);
					a.Inbox.Add(mail);
				}
				foreach (var n in (s["address_book"] as JsonArray) ?? new JsonArray()) a.AddressBook.Add((string)n);
				a.Bookmarks = (s["bookmarks"]?.DeepClone() as JsonArray) ?? new JsonArray();
				foreach (var cm in (s["commanders"] as JsonArray) ?? new JsonArray())
					a.Commanders.Add(new ShopCommander { Uid = (long)cm["u_id"], CId = (int)cm["c_id"], Rarity = (int?)cm["rarity"] ?? 0, Level = (int?)cm["level"] ?? 1, Awake = (int?)cm["awake"] ?? 0 });
				var items = (s["awake_item"] as JsonArray) ?? new JsonArray();
				for (int i = 0; i < items.Count && i < a.AwakeItems.Length; i++) a.AwakeItems[i] = (int)items[i];
				foreach (var it in (s["items"] as JsonArray) ?? new JsonArray())
					a.Items.Add(new ShopItem { Uid = a.NextItemUid++, ItemId = (int)it["item_id"], Category = (int?)it["category_id"] ?? 0, Level = (int?)it["level"] ?? 1, Price = (int?)it["price"] ?? 0 });
				return a;
			});
		}

		// ================================================================ helpers

		/// <summary>Every value of a repeated form field (joined by commas), as ints; empty when absent.</summary>
		static List<int> ShopInts(Call c, string key)
		{
			var r = new List<int>();
			foreach (var s in c.Str(key).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
				if (int.TryParse(s, out var i)) r.Add(i);
			return r;
		}

		static List<string> ShopStrs(Call c, string key)
		{
			return c.Str(key).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
		}

		static long ShopNowMs() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

		static ShopMonster ShopAddMonster(ShopAccount a, int mId)
		{
			var m = new ShopMonster { Uid = a.NextUid++, MId = mId };
			a.Monsters.Add(m);
			a.Obtained.Add(mId);
			return m;
		}

		/// <summary>A monster as SIM_Monster reads it: the catalog entry, plus uniqData when owned.</summary>
		static JsonObject ShopMonsterJson(ShopWorld w, int mId, ShopMonster owned = null, int presentId = 0)
		{
			var j = w.Catalog.TryGetValue(mId, out var cat) ? (JsonObject)cat.DeepClone() : new JsonObject { ["m_id"] = mId };
			int hc = (int?)j["hc"] ?? 10;
			j.Remove("hc"); j.Remove("rarity");
			if (owned?.Skills != null) j["skills"] = owned.Skills.DeepClone();
			if (owned != null)
				j["uniqData"] = new JsonObject
				{
					["u_id"] = owned.Uid, ["state"] = 0, ["level"] = owned.Level, ["exp"] = 0, ["exp_next"] = 100 * owned.Level,
					["hc"] = hc, ["hc_max"] = hc, ["stamina"] = 100, ["stamina_max"] = 100, ["recovery_time"] = 0,
					["awake_exp"] = 0, ["awake_level"] = 0,
				};
			if (presentId > 0) j["present"] = new JsonObject { ["present_id"] = presentId };
			return j;
		}

		static Dictionary<string, object> ShopResource(ShopAccount a)
		{
			Func<double, Dictionary<string, object>> shigen = v => new Dictionary<string, object> { { "now", v }, { "inc", 0 }, { "inc_bonus", 0 } };
			return new Dictionary<string, object>
			{
				{ "wood", shigen(a.Wood) }, { "stone", shigen(a.Stone) }, { "iron", shigen(a.Iron) }, { "shigen_max", a.ShigenMax },
				{ "crystal", a.Crystal }, { "cp", 0 }, { "cp_buy", 0 }, { "cp_free", 0 }, { "dp", a.Dp }, { "client_wait", 0 },
			};
		}

		static JsonObject ShopPack(ShopWorld w, int id)
		{
			var p = w.Packs.FirstOrDefault(x => (int)x["id"] == id);
			if (p == null) throw new ApiError(ShopErrBadPack, "no such pack");
			return p;
		}

		static JsonObject ShopButton(JsonObject pack, int idx)
		{
			var b = (pack["buttons"] as JsonArray) ?? new JsonArray();
			if (idx < 1 || idx > b.Count) throw new ApiError(ShopErrBadButton, "no such button");
			return (JsonObject)b[idx - 1];
		}

		static int ShopTicketType(JsonObject b) { return (int?)b["ticket_type"] ?? 1; }
		static int ShopTickets(ShopAccount a, int type) { return a.Tickets.TryGetValue(type, out var n) ? n : 0; }
		static bool ShopIsTicket(int type) { return type == 1 || type == 4 || type == 5 || type == 6; }

		/// <summary>
		/// Takes the button's price, once for each of its draws (multi_num), from the account, or throws the shortfall's
		/// error. CP never pays.
		/// </summary>
		static void ShopPay(ShopAccount a, JsonObject b)
		{
			int type = (int?)b["type"] ?? 0, point = ((int?)b["point"] ?? 0) * Math.Max(1, (int?)b["multi_num"] ?? 1), tt = ShopTicketType(b);
			if (ShopIsTicket(type) || (type == 8 && ShopTickets(a, tt) >= point))
			{
				if (ShopTickets(a, tt) < point) throw new ApiError(ShopErrNotEnoughTicket, "not enough tickets");
				a.Tickets[tt] = ShopTickets(a, tt) - point;
			}
			else if (type == 2)
			{
				if (a.Crystal < point) throw new ApiError(ShopErrNotEnoughCrystal, "not enough crystals");
				a.Crystal -= point;
			}
			else if (type == 3 || type == 8) throw new ApiError(ShopErrNotEnoughCp, "not enough CP");
			else if (type != 7) throw new ApiError(ShopErrBadButton, "no such button");
		}

		static int ShopCount(JsonObject b) { return Math.Max(1, (int?)b["multi_num"] ?? 1) * Math.Max(1, (int?)b["card_num"] ?? 1); }

		static void ShopCheckRoom(ShopAccount a, int n)
		{
			if (a.Monsters.Count + n > a.MonsterMax) throw new ApiError(ShopErrBoxFull, "the monster box is full");
		}

		static void ShopCheckLevel(ShopAccount a, JsonObject pack)
		{
			if (a.ActplayLevel < ((int?)pack["level"] ?? 0)) throw new ApiError(ShopErrLocked, "the pack is locked");
		}

		static int ShopRoll(JsonObject pack)
		{
			var lineup = ((pack["lineup"] as JsonArray) ?? new JsonArray()).Select(x => (int)x).ToList();
			if (lineup.Count == 0) throw new ApiError(ShopErrBadPack, "the pack has no lineup");
			return lineup[s_shopRandom.Next(lineup.Count)];
		}

		static Dictionary<int, int> ShopBox(ShopAccount a, JsonObject pack)
		{
			int id = (int)pack["id"];
			if (!a.Boxes.TryGetValue(id, out var box))
				a.Boxes[id] = box = ShopBoxFresh(pack);
			return box;
		}

		static Dictionary<int, int> ShopBoxFresh(JsonObject pack)
		{
			var box = new Dictionary<int, int>();
			foreach (var e in (pack["box"] as JsonArray) ?? new JsonArray()) box[(int)e["m_id"]] = (int?)e["num"] ?? 1;
			return box;
		}

		static int ShopBoxFirst(JsonObject pack, int mId)
		{
			var e = ((pack["box"] as JsonArray) ?? new JsonArray()).FirstOrDefault(x => (int)x["m_id"] == mId);
			return e == null ? 0 : (int?)e["num"] ?? 1;
		}

		static int ShopBoxRoll(Dictionary<int, int> box)
		{
			int total = box.Values.Sum(), r = s_shopRandom.Next(total);
			foreach (var kv in box) { if (r < kv.Value) { box[kv.Key]--; return kv.Key; } r -= kv.Value; }
			throw new ApiError(ShopErrBoxEmpty, "the box is empty");
		}

		static void ShopRecord(ShopAccount a, JsonObject pack, int mId)
		{
			a.History.Insert(0, new ShopHistory { MId = mId, PackId = (int)pack["id"], PackName = (string)pack["name"] ?? string.Empty, Ms = ShopNowMs() });
		}

		/// <summary>
		/// One pack in the shape SimShopPack.Parse reads, with the account's own ticket counts. Its status as the client
		/// reads it: 1 on sale, 2 above the player's level (0, a pack not on sale, gets no row).
		/// </summary>
		static Dictionary<string, object> ShopPackJson(ShopAccount a, JsonObject p)
		{
			var buttons = (p["buttons"] as JsonArray) ?? new JsonArray();
			int level = (int?)p["level"] ?? 0;
			var d = new Dictionary<string, object>
			{
				{ "id", (int)p["id"] }, { "level", level }, { "status", a.ActplayLevel < level ? 2 : 1 },
				{ "message", (string)p["message"] ?? string.Empty }, { "name", (string)p["name"] ?? string.Empty },
				{ "image", (string)p["image"] ?? string.Empty }, { "term_message", (string)p["term_message"] ?? string.Empty },
				{ "is_box", (int?)p["is_box"] ?? 0 }, { "is_boss", p["boss"] != null ? 1 : 0 }, { "is_selection", (int?)p["is_selection"] ?? 0 },
				{ "is_rate_view", (int?)p["is_rate_view"] ?? 0 }, { "mode_tm", 0 },
			};
			bool ticketOnly = buttons.Count > 0;
			for (int i = 0; i < 3; i++)
			{
				var b = i < buttons.Count ? (JsonObject)buttons[i] : null;
				string g = "g" + (i + 1) + "_";
				int type = (int?)b?["type"] ?? 0, point = (int?)b?["point"] ?? 0, tt = b == null ? 0 : ShopTicketType(b);
				if (b != null && !ShopIsTicket(type)) ticketOnly = false;
				string name = (string)b?["button_name"] ?? string.Empty;
				d[g + "type"] = type; d[g + "ticket_type"] = tt;
				d[g + "point_base"] = point; d[g + "point"] = point; d[g + "point_sub"] = 0;
				d[g + "multi_num"] = (int?)b?["multi_num"] ?? 1; d[g + "card_num"] = (int?)b?["card_num"] ?? 1;
				d[g + "button_name"] = name; d[g + "ticket_name"] = (string)b?["ticket_name"] ?? name;
				d[g + "ticket_num"] = b == null ? 0 : ShopTickets(a, tt);
			}
			if (p["high_low"] != null)
			{
				int wins = ShopHighLowWins(a, p);
				d["high_low"] = new Dictionary<string, object>
				{
					{ "win_num", wins }, { "base_cost", (int?)p["high_low"]["base_cost"] ?? 0 }, { "next_prize_num", wins + 1 },
					{ "t_bonus_tm", 0 }, { "t_over_cp", 0 }, { "t_over_button_name", string.Empty },
				};
			}
			d["ticket_num"] = buttons.Count > 0 ? ShopTickets(a, ShopTicketType((JsonObject)buttons[0])) : 0;
			d["is_ticket_only"] = ticketOnly ? 1 : 0;
			return d;
		}

		static int ShopHighLowWins(ShopAccount a, JsonObject pack) { return a.HighLowWins.TryGetValue((int)pack["id"], out var n) ? n : 0; }

		static int ShopAttack(ShopWorld w, int mId) { return w.Catalog.TryGetValue(mId, out var m) ? ((int?)m["attack_m1000"] ?? 0) / 1000 : 0; }

		/// <summary>
		/// A high-low draw: its first card against the pack's last one (the seed's first at the start), by attack. A guess
		/// of higher (call_type 0) or lower (1) that holds adds a win, and a card to the next draw; one that fails ends the run.
		/// </summary>
		static Dictionary<string, object> ShopHighLowDraw(ShopAccount a, ShopWorld w, JsonObject pack, List<int> drawn, int guess)
		{
			int id = (int)pack["id"];
			int last = a.HighLowLast.TryGetValue(id, out var l) ? l : (int?)pack["high_low"]["first"] ?? drawn[0];
			int was = ShopAttack(w, last), now = ShopAttack(w, drawn[0]);
			bool won = guess == 0 ? now >= was : now <= was;
			a.HighLowWins[id] = won ? ShopHighLowWins(a, pack) + 1 : 0;
			a.HighLowLast[id] = drawn[drawn.Count - 1];
			string telop = (won ? "Right: " : "Wrong: ") + now + " against " + was + ", " + a.HighLowWins[id] + " in a row";
			return new Dictionary<string, object> { { "t_bonus_tm", 0 }, { "telop", new List<object> { telop } }, { "is_change", 0 } };
		}

		/// <summary>An interceptor draw: each card strikes the boss for its attack; a boss beaten comes back whole at the next draw.</summary>
		static Dictionary<string, object> ShopBossHit(ShopAccount a, ShopWorld w, JsonObject pack, List<object> prizes)
		{
			int id = (int)pack["id"], max = (int?)pack["boss"]["hp_max"] ?? 1;
			int hp = a.BossHp.TryGetValue(id, out var h) && h > 0 ? h : max, total = 0;
			foreach (Dictionary<string, object> prize in prizes)
			{
				int damage = ShopAttack(w, (int)prize["prize_id"]);
				prize["damage_base"] = damage; prize["effect"] = 0; prize["effect_mul"] = 1; prize["damage"] = damage;
				total += damage;
			}
			a.BossHp[id] = hp = Math.Max(0, hp - total);
			return new Dictionary<string, object>
			{
				{ "m_id", (int?)pack["boss"]["m_id"] ?? 0 }, { "hp", hp }, { "hp_max", max }, { "mode_exec", hp == 0 ? 1 : 0 }, { "mode_result", 0 },
				{ "mode_tm", 0 }, { "telop", new List<object> { hp == 0 ? "The boss is beaten" : "The boss takes " + total } }, { "is_change", 0 },
			};
		}

		static Dictionary<string, object> ShopCounts(Dictionary<string, object> d, ShopAccount a)
		{
			return d.With("resource", ShopResource(a)).With("actplay_level", a.ActplayLevel)
				.With("monster_now", a.Monsters.Count).With("monster_max", a.MonsterMax);
		}

		// ================================================================ packs

		// The shop top: every pack with the account's tickets and resources.
		[Route("Gacha.do")]
		static Dictionary<string, object> ShopGacha(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			return ShopCounts(Ok(), a).With("info", w.Info.DeepClone()).With("packs", w.Packs.Select(p => (object)ShopPackJson(a, p)).ToList())
				.With("tutorial_mode", 0).With("tutorial_val", 0);
		}

		// A pack's lineup, each monster marked obtained when the account ever got it.
		[Route("GachaList.do")]
		static Dictionary<string, object> ShopGachaList(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var pack = ShopPack(w, c.Int("id"));
			var ids = ((pack["lineup"] as JsonArray) ?? new JsonArray()).Select(x => (int)x)
				.Concat(((pack["box"] as JsonArray) ?? new JsonArray()).Select(x => (int)x["m_id"])).Distinct();
			return Ok().With("monsters", ids.Select(m => { var j = ShopMonsterJson(w, m); j["obtained"] = a.Obtained.Contains(m) ? 1 : 0; return (object)j; }).ToList());
		}

		// Every monster of every pack, marked obtained or not.
		[Route("PackCollection.do")]
		static Dictionary<string, object> ShopPackCollection(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var ids = w.Packs.SelectMany(p => ((p["lineup"] as JsonArray) ?? new JsonArray()).Select(x => (int)x)
				.Concat(((p["box"] as JsonArray) ?? new JsonArray()).Select(x => (int)x["m_id"]))).Distinct().OrderBy(x => x);
			return Ok().With("monsters", ids.Select(m => { var j = ShopMonsterJson(w, m); j["obtained"] = a.Obtained.Contains(m) ? 1 : 0; return (object)j; }).ToList());
		}

		// One draw: pays the button's price (tickets or crystals; CP fails), adds the cards to the box; a high-low pack's
		// guess (call_type) and an interceptor pack's boss are answered with it.
		[Route("GachaExec.do")]
		static Dictionary<string, object> ShopGachaExec(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var pack = ShopPack(w, c.Int("id"));
			ShopCheckLevel(a, pack);
			var b = ShopButton(pack, c.Int("idx"));
			bool isHighLow = pack["high_low"] != null;
			int n = isHighLow ? ShopHighLowWins(a, pack) + 1 : ShopCount(b);
			bool isBox = ((int?)pack["is_box"] ?? 0) != 0;
			Dictionary<int, int> box = isBox ? ShopBox(a, pack) : null;
			if (isBox && box.Values.Sum() < n) throw new ApiError(ShopErrBoxEmpty, "the box has too few cards left");
			ShopCheckRoom(a, n);
			ShopPay(a, b);
			var prizes = new List<object>();
			for (int i = 0; i < n; i++)
			{
				int mId = isBox ? ShopBoxRoll(box) : ShopRoll(pack);
				var m = ShopAddMonster(a, mId);
				ShopRecord(a, pack, mId);
				prizes.Add(new Dictionary<string, object> { { "prize_type", 100 }, { "prize_id", mId }, { "add_u_id", m.Uid }, { "monster", ShopMonsterJson(w, mId, m) } });
			}
			var r = Ok().With("actplay_level", a.ActplayLevel).With("id", (int)pack["id"]).With("monster_now", a.Monsters.Count)
				.With("monster_max", a.MonsterMax).With("ticket_num", ShopTickets(a, ShopTicketType(b))).With("array", prizes)
				.With("resource", ShopResource(a)).With("next_multi_num", (int?)b["multi_num"] ?? 1);
			if (isHighLow) r["high_low"] = ShopHighLowDraw(a, w, pack, prizes.Select(p => (int)((Dictionary<string, object>)p)["prize_id"]).ToList(), c.Int("call_type"));
			if (pack["boss"] != null) r["boss"] = ShopBossHit(a, w, pack, prizes);
			return r;
		}

		// A box pack: the cards left of each kind.
		[Route("GachaBoxList.do")]
		static Dictionary<string, object> ShopGachaBoxList(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var pack = ShopPack(w, c.Int("id"));
			var box = ShopBox(a, pack);
			int remain = box.Values.Sum(), first = ((pack["box"] as JsonArray) ?? new JsonArray()).Sum(x => (int?)x["num"] ?? 1);
			var monsters = box.Select(kv =>
			{
				var j = ShopMonsterJson(w, kv.Key);
				j["is_new"] = a.Obtained.Contains(kv.Key) ? 0 : 1; j["remain"] = kv.Value; j["first_num"] = ShopBoxFirst(pack, kv.Key);
				return (object)j;
			}).ToList();
			return ShopCounts(Ok(), a).With("packs", new List<object> { ShopPackJson(a, pack) }).With("all_remain", remain)
				.With("all_first_num", first).With("can_reset", remain < first ? 1 : 0).With("monsters", monsters);
		}

		// Resets a box pack to its first contents (once something was drawn from it).
		[Route("GachaBoxListUpdate.do")]
		static Dictionary<string, object> ShopGachaBoxListUpdate(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var pack = ShopPack(w, c.Int("id"));
			a.Boxes[(int)pack["id"]] = ShopBoxFresh(pack);
			return Ok();
		}

		static Dictionary<string, object> ShopSelectionReply(ShopAccount a, ShopWorld w, ShopSelection s, List<object> array)
		{
			var rule = s?.Rule ?? new JsonObject();
			return Ok().With("resource", ShopResource(a)).With("array", array)
				.With("hold_num", (int?)rule["hold_num"] ?? 1).With("hold_cp", (int?)rule["hold_cp"] ?? 0)
				.With("remain_retry_num", s?.RetriesLeft ?? 0).With("retry_cp", (int?)rule["retry_cp"] ?? 0);
		}

		static List<object> ShopSelectionArray(ShopWorld w, ShopSelection s)
		{
			return s.MIds.Select((m, i) => (object)new Dictionary<string, object>
				{ { "prize_type", 100 }, { "prize_id", m }, { "monster", ShopMonsterJson(w, m) }, { "is_hold", s.Held[i] ? 1 : 0 } }).ToList();
		}

		// Selection pack: with id and idx a new draw of candidates (paid like GachaExec); with hold_idx
		// only, a retry that keeps the held candidates (0-based) and redraws the rest. A retry that costs CP fails.
		[Route("GachaSelectionExec.do")]
		static Dictionary<string, object> ShopGachaSelectionExec(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			if (c.Form.ContainsKey("id"))
			{
				var pack = ShopPack(w, c.Int("id"));
				ShopCheckLevel(a, pack);
				var b = ShopButton(pack, c.Int("idx"));
				var rule = (pack["selection"] as JsonObject) ?? new JsonObject();
				int n = (int?)rule["count"] ?? ShopCount(b);
				ShopCheckRoom(a, n);
				ShopPay(a, b);
				var s = new ShopSelection { PackId = (int)pack["id"], Rule = rule, RetriesLeft = (int?)rule["retry_num"] ?? 0 };
				for (int i = 0; i < n; i++) { s.MIds.Add(ShopRoll(pack)); s.Held.Add(false); }
				a.Selection = s;
				return ShopSelectionReply(a, w, s, ShopSelectionArray(w, s));
			}
			var sel = a.Selection ?? throw new ApiError(ShopErrNoSelection, "no selection draw in progress");
			if (sel.RetriesLeft <= 0) throw new ApiError(ShopErrNoRetry, "no retries left");
			if (((int?)sel.Rule["retry_cp"] ?? 0) > 0) throw new ApiError(ShopErrNotEnoughCp, "not enough CP");
			var hold = ShopInts(c, "hold_idx").Where(i => i >= 0 && i < sel.MIds.Count).Distinct().ToList();
			if (hold.Count > ((int?)sel.Rule["hold_num"] ?? 1)) throw new ApiError(ShopErrNoRetry, "too many held");
			if (hold.Count > 0 && ((int?)sel.Rule["hold_cp"] ?? 0) > 0) throw new ApiError(ShopErrNotEnoughCp, "not enough CP");
			var packNow = ShopPack(w, sel.PackId);
			for (int i = 0; i < sel.MIds.Count; i++)
			{
				sel.Held[i] = hold.Contains(i);
				if (!sel.Held[i]) sel.MIds[i] = ShopRoll(packNow);
			}
			sel.RetriesLeft--;
			return ShopSelectionReply(a, w, sel, ShopSelectionArray(w, sel));
		}

		// Selection pack: takes the candidates held (hold_idx, 0-based; at least hold_num, each one past it paid in CP,
		// which fails) into the box and ends the draw.
		[Route("GachaSelectionReceive.do")]
		static Dictionary<string, object> ShopGachaSelectionReceive(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var sel = a.Selection ?? throw new ApiError(ShopErrNoSelection, "no selection draw in progress");
			var hold = ShopInts(c, "hold_idx").Where(i => i >= 0 && i < sel.MIds.Count).Distinct().OrderBy(i => i).ToList();
			int holdNum = (int?)sel.Rule["hold_num"] ?? 1;
			if (hold.Count < holdNum) throw new ApiError(ShopErrNoSelection, "hold " + holdNum + " cards to take them");
			if (hold.Count > holdNum && ((int?)sel.Rule["hold_cp"] ?? 0) > 0) throw new ApiError(ShopErrNotEnoughCp, "not enough CP");
			ShopCheckRoom(a, hold.Count);
			var pack = ShopPack(w, sel.PackId);
			var array = new List<object>();
			foreach (int i in hold)
			{
				var m = ShopAddMonster(a, sel.MIds[i]);
				ShopRecord(a, pack, sel.MIds[i]);
				array.Add(new Dictionary<string, object> { { "prize_type", 100 }, { "prize_id", m.MId }, { "monster", ShopMonsterJson(w, m.MId, m) }, { "is_hold", sel.Held[i] ? 1 : 0 } });
			}
			a.Selection = null;
			return ShopSelectionReply(a, w, null, array).With("telop", new List<object> { hold.Count + " monsters received" });
		}

		// The account's draws, newest first.
		[Route("PackHistory.do")]
		static Dictionary<string, object> ShopPackHistory(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			return Ok().With("monsters", a.History.Select(h => (object)new Dictionary<string, object>
				{ { "monster", ShopMonsterJson(w, h.MId) }, { "pack_id", h.PackId }, { "pack_name", h.PackName }, { "timestamp", h.Ms } }).ToList());
		}

		// Releases an owned monster (not one up for auction), for the crystal that MonsterView.do
		// states (monster_delete_get_crystal).
		[Route("MonsterDelete.do")]
		static Dictionary<string, object> ShopMonsterDelete(Call c)
		{
			var a = ShopA(c);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			if (m.AuctionId >= 0) throw new ApiError(ShopErrListed, "the monster is up for auction");
			a.Monsters.Remove(m);
			a.Crystal += UnitEditA(c).DeleteGetCrystal;
			return Ok().With("monster_now", a.Monsters.Count).With("monster_max", a.MonsterMax).With("crystal", a.Crystal);
		}

		// ================================================================ presents

		// One page (0-based) of presents; sort_type 1 = oldest first; filter_key 1 = monsters only, 2 = others.
		[Route("PresentList.do")]
		static Dictionary<string, object> ShopPresentList(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			IEnumerable<ShopPresent> list = a.Presents;
			int filter = c.Int("filter_key");
			if (filter == 1) list = list.Where(p => p.Kind == "monster");
			else if (filter == 2) list = list.Where(p => p.Kind != "monster");
			list = c.Int("sort_type") == 1 ? list.OrderBy(p => p.Id) : list.OrderByDescending(p => p.Id);
			var all = list.ToList();
			int pageMax = Math.Max(1, (all.Count + ShopPresentPage - 1) / ShopPresentPage);
			int page = Math.Clamp(c.Int("page"), 0, pageMax - 1);
			var items = all.Skip(page * ShopPresentPage).Take(ShopPresentPage).Select(p =>
			{
				var d = new Dictionary<string, object> { { "present_id", p.Id }, { "type", 1 }, { "title", p.Title }, { "desc", p.Desc } };
				// Other kinds carry no picture: the client's picture kinds are commanders (CSimPresentListChallengeMessage).
				if (p.Kind == "monster") d["monster"] = ShopMonsterJson(w, p.MId, null, p.Id);
				return (object)d;
			}).ToList();
			return Ok().With("page", page).With("page_max", pageMax).With("presents", items);
		}

		static List<ShopPresent> ShopFindPresents(ShopAccount a, List<int> ids)
		{
			if (ids.Count == 0) throw new ApiError(ShopErrNoPresent, "no present given");
			var found = new List<ShopPresent>();
			foreach (int id in ids.Distinct())
				found.Add(a.Presents.FirstOrDefault(p => p.Id == id) ?? throw new ApiError(ShopErrNoPresent, "the present is gone"));
			return found;
		}

		static Dictionary<string, object> ShopReceive(Call c, List<int> ids, bool apply)
		{
			var a = ShopA(c);
			var found = ShopFindPresents(a, ids);
			ShopCheckRoom(a, found.Count(p => p.Kind == "monster"));
			if (apply)
				foreach (var p in found)
				{
					if (p.Kind == "monster") ShopAddMonster(a, p.MId);
					else if (p.Kind == "ticket") a.Tickets[p.TicketType] = ShopTickets(a, p.TicketType) + p.Num;
					else if (p.Kind == "dp") a.Dp += p.Num;
					else a.Crystal += p.Num;
					a.Presents.Remove(p);
				}
			return Ok().With("present_num", a.Presents.Count).With("monster_now", a.Monsters.Count).With("monster_max", a.MonsterMax)
				.With("resource", ShopResource(a));
		}

		[Route("PresentGet.do")]
		static Dictionary<string, object> ShopPresentGet(Call c) { return ShopReceive(c, new List<int> { c.Int("present_id") }, true); }

		[Route("PresentGetConfirm.do")]
		static Dictionary<string, object> ShopPresentGetConfirm(Call c) { return ShopReceive(c, new List<int> { c.Int("present_id") }, false); }

		[Route("PresentMultiGet.do")]
		static Dictionary<string, object> ShopPresentMultiGet(Call c) { return ShopReceive(c, ShopInts(c, "present_id"), true); }

		[Route("PresentMultiGetConfirm.do")]
		static Dictionary<string, object> ShopPresentMultiGetConfirm(Call c) { return ShopReceive(c, ShopInts(c, "present_id"), false); }

		[Route("PresentDelete.do")]
		static Dictionary<string, object> ShopPresentDelete(Call c)
		{
			var a = ShopA(c);
			foreach (var p in ShopFindPresents(a, ShopInts(c, "present_id"))) a.Presents.Remove(p);
			return Ok().With("present_num", a.Presents.Count);
		}

		// ================================================================ auction (prices in crystals)

		static int ShopFee(ShopWorld w, int price) { return Math.Max(1, price * w.FeePercent / 100); }

		static void ShopNotice(Call c, Account to, string subject, string body)
		{
			var w = ShopW(c);
			var inbox = ShopOf(c, to).Inbox;
			var mail = new ShopMail { Id = w.NextMailId++, From = "Auction", To = to.Name, Subject = subject, Body = body, Auction = 1, Time = c.State.Now };
			mail.ToList.Add(to.Name);
			inbox.Add(mail);
		}

		[Route("AuctionCommissionFee.do")]
		static Dictionary<string, object> ShopAuctionCommissionFee(Call c)
		{
			int price = c.Int("price");
			if (price <= 0) return Error(ShopErrBadPrice, "bad price");
			return Ok().With("price", price).With("fee", ShopFee(ShopW(c), price));
		}

		// Puts an owned monster up for auction at a start price; the fee (crystals) is paid now.
		[Route("AuctionSell.do")]
		static Dictionary<string, object> ShopAuctionSell(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			if (m.AuctionId >= 0) throw new ApiError(ShopErrListed, "the monster is already up for auction");
			int price = c.Int("price");
			if (price <= 0) throw new ApiError(ShopErrBadPrice, "bad price");
			int fee = ShopFee(w, price);
			if (a.Crystal < fee) throw new ApiError(ShopErrNotEnoughCrystal, "not enough crystals for the fee");
			a.Crystal -= fee;
			var lot = new ShopLot
			{
				AuctionId = w.NextAuctionId++, SellerId = c.Account.UserId, SellerName = c.Account.Name, SellerUid = m.Uid, MId = m.MId,
				StartPrice = price, BidPrice = price, DeadlineMs = ShopNowMs() + 24 * 3600_000L,
			};
			w.Lots.Add(lot);
			m.AuctionId = lot.AuctionId;
			ShopNotice(c, c.Account, "Listed", "Your monster is up for auction from " + price + " crystals.");
			return Ok().With("auction_id", lot.AuctionId).With("fee", fee).With("resource", ShopResource(a));
		}

		// A bid holds its crystals; the previous top bidder gets theirs back and an auction mail.
		[Route("AuctionBid.do")]
		static Dictionary<string, object> ShopAuctionBid(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			var lot = w.Lots.FirstOrDefault(l => l.AuctionId == c.Int("auction_id") && l.DeadlineMs > ShopNowMs())
				?? throw new ApiError(ShopErrNoAuction, "the auction has ended");
			if (lot.SellerId != 0 && lot.SellerId == c.Account.UserId) throw new ApiError(ShopErrOwnLot, "you cannot bid on your own lot");
			int bid = c.Int("bid_price");
			if (lot.BidNum == 0 ? bid < lot.StartPrice : bid <= lot.BidPrice) throw new ApiError(ShopErrBidTooLow, "the bid is too low");
			int held = lot.TopBidderId == c.Account.UserId ? lot.BidPrice : 0;
			if (a.Crystal + held < bid) throw new ApiError(ShopErrNotEnoughCrystal, "not enough crystals");
			if (lot.TopBidderId != 0 && lot.TopBidderId != c.Account.UserId)
			{
				var prev = c.State.Accounts.FirstOrDefault(x => x.UserId == lot.TopBidderId);
				if (prev != null)
				{
					ShopOf(c, prev).Crystal += lot.BidPrice;
					ShopNotice(c, prev, "Outbid", "Your bid of " + lot.BidPrice + " crystals was outbid; the crystals are back.");
				}
			}
			a.Crystal += held;
			a.Crystal -= bid;
			lot.BidPrice = bid; lot.BidNum++; lot.TopBidderId = c.Account.UserId; lot.Bidders.Add(c.Account.UserId);
			return Ok().With("auction_id", lot.AuctionId).With("bid_price", bid).With("resource", ShopResource(a));
		}

		static Dictionary<string, object> ShopLotJson(Call c, ShopLot l)
		{
			var w = ShopW(c);
			ShopMonster owned = null;
			if (l.SellerId != 0)
			{
				var seller = c.State.Accounts.FirstOrDefault(x => x.UserId == l.SellerId);
				if (seller != null) owned = ShopOf(c, seller).Monsters.FirstOrDefault(m => m.Uid == l.SellerUid);
			}
			return new Dictionary<string, object>
			{
				{ "monster", ShopMonsterJson(w, l.MId, owned) }, { "auction_id", l.AuctionId }, { "start_price", l.StartPrice },
				{ "bid_price", l.BidPrice }, { "bid_num", l.BidNum }, { "deadline_tm", l.DeadlineMs },
			};
		}

		// The lots the account has bid on.
		[Route("AuctionBiddingList.do")]
		static Dictionary<string, object> ShopAuctionBiddingList(Call c)
		{
			var w = ShopW(c); int me = c.Account.UserId;
			return Ok().With("server_tm", ShopNowMs())
				.With("bid_monsters", w.Lots.Where(l => l.Bidders.Contains(me)).Select(l => (object)ShopLotJson(c, l)).ToList());
		}

		// The lots up for bids (the auction's lineup), in the bidding list's form.
		[Route("AuctionMonsterSellList.do")]
		static Dictionary<string, object> ShopAuctionMonsterSellList(Call c)
		{
			var w = ShopW(c); long now = ShopNowMs();
			return Ok().With("server_tm", now).With("bid_monsters", w.Lots.Where(l => l.DeadlineMs > now).Select(l => (object)ShopLotJson(c, l)).ToList());
		}

		// The account's monsters, each with the lot it is in (auction_id -1 when none) and that lot's bids.
		[Route("AuctionUserMonster.do")]
		static Dictionary<string, object> ShopAuctionUserMonster(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			return Ok().With("monsters", a.Monsters.Select(m => (object)new Dictionary<string, object>
			{
				{ "monster", ShopMonsterJson(w, m.MId, m) }, { "auction_id", m.AuctionId },
				{ "bid_num", w.Lots.FirstOrDefault(l => l.AuctionId == m.AuctionId)?.BidNum ?? 0 },
			}).ToList());
		}

		// ================================================================ mail (an address is a player name)

		static Dictionary<string, object> ShopMailRow(ShopMail m)
		{
			return new Dictionary<string, object>
			{
				{ "mail_id", m.Id }, { "from", m.From }, { "to", m.To }, { "subject", m.Subject }, { "open_flg", m.Open },
				{ "protect_flg", m.Protect }, { "auction", m.Auction }, { "send_tm", m.Time },
			};
		}

		static List<ShopMail> ShopMailBox(ShopAccount a, int boxId, int auction)
		{
			return boxId == ShopMailBoxSent ? a.Sent : a.Inbox;
		}

		static IEnumerable<ShopMail> ShopMailView(ShopAccount a, int boxId, int auction)
		{
			var box = ShopMailBox(a, boxId, auction);
			return (boxId == ShopMailBoxSent ? box : box.Where(m => m.Auction == (auction != 0 ? 1 : 0))).OrderByDescending(m => m.Id);
		}

		static Dictionary<string, object> ShopMailList(ShopAccount a, int boxId, int auction)
		{
			var rows = ShopMailView(a, boxId, auction).Select(m => (object)ShopMailRow(m)).ToList();
			return Ok().With("mail_box_id", boxId).With("auction", auction).With("mail_num", rows.Count).With("mail_list", rows);
		}

		[Route("MailInBox.do")]
		static Dictionary<string, object> ShopMailInBox(Call c) { return ShopMailList(ShopA(c), ShopMailBoxIn, 0); }

		[Route("MailAuctionBox.do")]
		static Dictionary<string, object> ShopMailAuctionBox(Call c) { return ShopMailList(ShopA(c), ShopMailBoxIn, 1); }

		[Route("MailSentBox.do")]
		static Dictionary<string, object> ShopMailSentBox(Call c) { return ShopMailList(ShopA(c), ShopMailBoxSent, 0); }

		// Delivers to every To/Cc/Bcc player's in-box and keeps a copy in the sender's sent box.
		[Route("MailSendMessage.do")]
		static Dictionary<string, object> ShopMailSendMessage(Call c)
		{
			var a = ShopA(c); var w = ShopW(c);
			List<string> to = ShopStrs(c, "to"), cc = ShopStrs(c, "cc"), bcc = ShopStrs(c, "bcc");
			var names = to.Concat(cc).Concat(bcc).Distinct().ToList();
			if (names.Count == 0) throw new ApiError(ShopErrNoPlayer, "no recipient");
			if (names.Count > 20) throw new ApiError(ShopErrTooMany, "too many recipients");
			string subject = c.Str("subject"), body = c.Str("body");
			if (subject.Length == 0 || subject.Length > 25) throw new ApiError(ShopErrBadText, "the subject is empty or too long");
			var targets = new List<Account>();
			foreach (var n in names)
				targets.Add(c.State.Accounts.FirstOrDefault(x => x.Name == n) ?? throw new ApiError(ShopErrNoPlayer, "no player named " + n));
			long now = c.State.Now;
			foreach (var t in targets)
			{
				var inbox = ShopOf(c, t).Inbox;
				var m = new ShopMail { Id = w.NextMailId++, From = c.Account.Name, To = t.Name, Subject = subject, Body = body, Time = now };
				m.ToList.AddRange(to); m.Cc.AddRange(cc);
				if (bcc.Contains(t.Name)) m.Bcc.Add(t.Name);
				inbox.Add(m);
			}
			var sent = new ShopMail { Id = w.NextMailId++, From = c.Account.Name, To = names[0], Subject = subject, Body = body, Time = now, Open = 1 };
			sent.ToList.AddRange(to); sent.Cc.AddRange(cc); sent.Bcc.AddRange(bcc);
			a.Sent.Add(sent);
			return Ok().With("mail_id", sent.Id);
		}

		// The whole mail; it is read afterwards. (No translation: the body is answered as written.)
		[Route("MailShowMessage.do")]
		static Dictionary<string, object> ShopMailShowMessage(Call c)
		{
			var a = ShopA(c);
			var m = ShopMailBox(a, c.Int("mail_box_id"), 0).FirstOrDefault(x => x.Id == c.Int("mail_id")) ?? throw new ApiError(ShopErrNoMail, "no such mail");
			m.Open = 1;
			return Ok().With("mail_id", m.Id).With("from", m.From).With("to", m.To).With("to_list", m.ToList.ToList())
				.With("cc_list", m.Cc.ToList()).With("bcc_list", m.Bcc.ToList()).With("subject", m.Subject).With("body", m.Body)
				.With("send_tm", m.Time);
		}

		static Dictionary<string, object> ShopAddressList(ShopAccount a) { return Ok().With("address_list", a.AddressBook.ToList()); }

		[Route("MailAddressBook.do")]
		static Dictionary<string, object> ShopMailAddressBook(Call c) { return ShopAddressList(ShopA(c)); }

		[Route("MailAddAddressBook.do")]
		static Dictionary<string, object> ShopMailAddAddressBook(Call c)
		{
			var a = ShopA(c);
			var add = ShopStrs(c, "address").Where(n => !a.AddressBook.Contains(n)).Distinct().ToList();
			foreach (var n in add)
			{
				if (n.Length > 12) throw new ApiError(ShopErrBadText, "the address is too long");
				if (!c.State.Accounts.Any(x => x.Name == n)) throw new ApiError(ShopErrNoPlayer, "no player named " + n);
			}
			if (a.AddressBook.Count + add.Count > 100) throw new ApiError(ShopErrTooMany, "the address book is full");
			a.AddressBook.AddRange(add);
			return ShopAddressList(a);
		}

		[Route("MailRemoveAddressBook.do")]
		static Dictionary<string, object> ShopMailRemoveAddressBook(Call c)
		{
			var a = ShopA(c);
			foreach (var n in ShopStrs(c, "address")) a.AddressBook.Remove(n);
			return ShopAddressList(a);
		}

		// Protect / unprotect / open / delete answer the box afterwards, as MailInBox does.
		[Route("MailProtect.do")]
		static Dictionary<string, object> ShopMailProtect(Call c)
		{
			var a = ShopA(c); int box = c.Int("mail_box_id"), auction = c.Int("auction");
			var view = ShopMailView(a, box, auction).ToList();
			foreach (int id in ShopInts(c, "protect_mail_id")) { var m = view.FirstOrDefault(x => x.Id == id); if (m != null) m.Protect = 1; }
			foreach (int id in ShopInts(c, "unprotect_mail_id")) { var m = view.FirstOrDefault(x => x.Id == id); if (m != null) m.Protect = 0; }
			return ShopMailList(a, box, auction);
		}

		[Route("MailOpen.do")]
		static Dictionary<string, object> ShopMailOpen(Call c)
		{
			var a = ShopA(c); int box = c.Int("mail_box_id"), auction = c.Int("auction");
			var view = ShopMailView(a, box, auction).ToList();
			foreach (int id in ShopInts(c, "mail_id")) { var m = view.FirstOrDefault(x => x.Id == id); if (m != null) m.Open = 1; }
			return ShopMailList(a, box, auction);
		}

		// Deletes the listed mails of the box; protected mails stay.
		[Route("MailDelete.do")]
		static Dictionary<string, object> ShopMailDelete(Call c)
		{
			var a = ShopA(c); int box = c.Int("mail_box_id"), auction = c.Int("auction");
			var ids = ShopInts(c, "mail_id");
			var list = ShopMailBox(a, box, auction);
			var view = ShopMailView(a, box, auction).ToList();
			list.RemoveAll(m => ids.Contains(m.Id) && m.Protect == 0 && view.Contains(m));
			return ShopMailList(a, box, auction);
		}

		// The account's map bookmarks (SIM_Bookmark: field_id, x, y, level, name).
		[Route("MailBookmarkList.do")]
		static Dictionary<string, object> ShopMailBookmarkList(Call c)
		{
			var a = ShopA(c);
			return Ok().With("bookmark_array", a.Bookmarks.DeepClone()).With("bookmarks", a.Bookmarks.DeepClone());
		}

		// ================================================================ profile / history book

		// A player's profile by user_id (or user_name); the own profile carries the resources.
		[Route("UserProfile.do")]
		static Dictionary<string, object> ShopUserProfile(Call c)
		{
			var me = c.Account; var w = ShopW(c);
			Account who = c.Form.ContainsKey("user_id") ? c.State.Accounts.FirstOrDefault(x => x.UserId == c.Int("user_id"))
				: c.State.Accounts.FirstOrDefault(x => x.Name == c.Str("user_name"));
			if (who == null) return Error(ShopErrNoPlayer, "no such player");
			var sa = ShopOf(c, who);
			var r = Ok().With("user_id", who.UserId).With("user_name", who.Name).With("comment", sa.Comment)
				.With("history_books", w.HistoryBooks.Select(b => (object)new Dictionary<string, object>
				{
					{ "world_id", (int?)b["world_id"] ?? 0 }, { "world", (string)b["world"] ?? string.Empty },
					{ "season_id", (int?)b["season_id"] ?? 0 }, { "season", (string)b["season"] ?? string.Empty },
				}).ToList());
			if (who == me) r["resource"] = ShopResource(sa);
			foreach (var f in AlProfileFields(c, who.UserId)) r[f.Key] = f.Value;
			return r;
		}

		[Route("UserProfileCommentSet.do")]
		static Dictionary<string, object> ShopUserProfileCommentSet(Call c)
		{
			var a = ShopA(c);
			var lines = c.Str("comment").Split('\n');
			a.Comment = string.Join("\n", lines.Take(8));
			return Ok().With("comment", a.Comment);
		}

		// One history book by world and season; prev/next point at the neighbours in the seed's order.
		[Route("HistoryBookDetail.do")]
		static Dictionary<string, object> ShopHistoryBookDetail(Call c)
		{
			var books = ShopW(c).HistoryBooks;
			int i = books.ToList().FindIndex(b => (int?)b["world_id"] == c.Int("world_id") && (int?)b["season_id"] == c.Int("season_id"));
			if (i < 0) return Error(ShopErrNoHistoryBook, "no such history book");
			var r = Ok().With("history_book", books[i].DeepClone());
			if (i > 0) r.With("prev_world_id", (int)books[i - 1]["world_id"]).With("prev_season_id", (int)books[i - 1]["season_id"]);
			if (i + 1 < books.Count) r.With("next_world_id", (int)books[i + 1]["world_id"]).With("next_season_id", (int)books[i + 1]["season_id"]);
			return r;
		}

		// The territories of user_id's profile: the account's town (its field, name and the resources it holds), the own one brought up to now.
		[Route("ProfileTerritory.do")]
		static Dictionary<string, object> ShopProfileTerritory(Call c)
		{
			var who = c.State.Accounts.FirstOrDefault(x => x.UserId == c.Int("user_id"));
			if (who == null) return Error(ShopErrNoPlayer, "no such player");
			if (who == c.Account) Advance(c, Master(c), Town(c));
			var towns = who.Parts.TryGetValue("town", out var t) ? new[] { (TownState)t } : new TownState[0];
			return Ok().With("territories", towns.Select(x => (object)new Dictionary<string, object>
			{
				{ "id", x.FieldId }, { "type", 1 }, { "name", x.Name },
				{ "wood", ((long)x.Wood).ToString() }, { "stone", ((long)x.Stone).ToString() }, { "iron", ((long)x.Iron).ToString() },
			}).ToList());
		}

		// ================================================================ commander awakening (DP only)

		static Dictionary<string, object> ShopCommanderJson(Call c, ShopCommander cm)
		{
			var master = UnitEditCommanderMaster(c, cm.CId);
			return new Dictionary<string, object>
			{
				{ "c_id", cm.CId }, { "name", (string)master?["name"] ?? string.Empty }, { "layouts", master?["layouts"]?.DeepClone() ?? new JsonArray() }, { "awake_point", cm.Awake },
				{ "uniqData", new Dictionary<string, object>
				{
					{ "u_id", cm.Uid }, { "state", 0 }, { "level", cm.Level }, { "exp", 0 }, { "exp_next", 100 * cm.Level },
					{ "awake", cm.Awake }, { "awake_hc", cm.Awake * 10 }, { "awake_stamina", cm.Awake * 5 },
				} },
			};
		}

		// Awakens a commander paying DP (and one awake item of its rarity when it has any); use_cp or
		// a retry (paid in CP) fails with not enough CP.
		[Route("CommanderAwakeExec.do")]
		static Dictionary<string, object> ShopCommanderAwakeExec(Call c)
		{
			var a = ShopA(c);
			if (c.Int("use_cp") != 0 || c.Int("is_retry") != 0) return Error(ShopErrNotEnoughCp, "not enough CP");
			var cm = a.Commanders.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such commander");
			if (cm.Awake >= 5) return Error(ShopErrAwakeMax, "the commander is fully awakened");
			if (a.Dp < a.AwakeDp) return Error(ShopErrNotEnoughDp, "not enough DP");
			a.Dp -= a.AwakeDp;
			int item = Math.Clamp(cm.Rarity, 0, a.AwakeItems.Length - 1);
			int rate = Math.Min(100, a.AwakeRate + (a.AwakeItems[item] > 0 ? 20 : 0));
			if (a.AwakeItems[item] > 0) a.AwakeItems[item]--;
			bool ok = s_shopRandom.Next(100) < rate;
			if (ok) cm.Awake++;
			var r = Ok().With("is_success", ok ? 1 : 0).With("result_message", ok ? "Awakening succeeded." : "Awakening failed.")
				.With("can_retry_cp", 0).With("retry_rate", 0).With("retry_cp", 0).With("user_cp", 0).With("user_dp", a.Dp)
				.With("awake_item", a.AwakeItems.ToList())
				.With("telop", new Dictionary<string, object> { { "telop", new List<object>() } });
			if (ok)
				r.With("commanders_awake", a.Commanders.Select(x => (object)new Dictionary<string, object>
				{
					{ "u_id", x.Uid }, { "cp", 0 }, { "dp", a.AwakeDp }, { "rate_cp", 0 }, { "rate_dp", a.AwakeRate }, { "can_retry_cp", 0 }, { "retry_cp", 0 },
				}).ToList()).With("commanders", a.Commanders.Select(x => (object)ShopCommanderJson(c, x)).ToList());
			return r;
		}

		// ================================================================ action-game items

		static Dictionary<string, object> ShopItemJson(ShopItem i)
		{
			return new Dictionary<string, object>
			{
				{ "uniq_id", i.Uid }, { "item_id", i.ItemId }, { "category_id", i.Category }, { "level", i.Level }, { "price", i.Price },
				{ "max_level", ShopItemMaxLevel }, { "exp", 0 }, { "next_exp", 100 * i.Level }, { "is_set", 1 }, { "equip_flg", 0 },
			};
		}

		// The items of one category (0 = all).
		[Route("ActplayInventory.do")]
		static Dictionary<string, object> ShopActplayInventory(Call c)
		{
			var a = ShopA(c); int cat = c.Int("category_id");
			return Ok().With("category_id", cat).With("gold", a.Gold)
				.With("items", a.Items.Where(i => cat == 0 || i.Category == cat).Select(i => (object)ShopItemJson(i)).ToList());
		}

		const int ShopItemMaxLevel = 10;

		// Combines the materials (0 = empty slot) into the base item: the base goes up a level a material
		// (to its maximum), the materials are used up and the gold paid; without a material or the gold it
		// is refused.
		[Route("ActplayItemCombineMenu.do")]
		static Dictionary<string, object> ShopActplayItemCombineMenu(Call c)
		{
			var a = ShopA(c);
			var b = a.Items.FirstOrDefault(i => i.Uid == c.Int("base_uniq_id")) ?? throw new ApiError(ShopErrNoMonster, "no such item");
			var mats = new List<ShopItem>();
			foreach (int id in ShopInts(c, "material_id").Where(x => x > 0).Distinct())
			{
				if (id == b.Uid) throw new ApiError(ShopErrNoMonster, "the base cannot be a material");
				mats.Add(a.Items.FirstOrDefault(i => i.Uid == id) ?? throw new ApiError(ShopErrNoMonster, "no such item"));
			}
			if (mats.Count == 0) return Error(ShopErrNoMaterial, "no material");
			int cost = mats.Sum(m => 10 * m.Level) * b.Level;
			if (a.Gold < cost) return Error(ShopErrNotEnoughGold, "not enough gold");
			a.Gold -= cost;
			b.Level = Math.Min(ShopItemMaxLevel, b.Level + mats.Count);
			foreach (var m in mats) a.Items.Remove(m);
			return Ok().With("base", ShopItemJson(b)).With("materials", mats.Select(m => (object)ShopItemJson(m)).ToList())
				.With("next_level", b.Level).With("cost", cost).With("gold", a.Gold);
		}

		// Sells the listed items (0 = empty slot) for their price in gold.
		[Route("ActplayItemSell.do")]
		static Dictionary<string, object> ShopActplayItemSell(Call c)
		{
			var a = ShopA(c);
			var sold = new List<ShopItem>();
			foreach (int id in ShopInts(c, "uniq_id").Where(x => x > 0).Distinct())
				sold.Add(a.Items.FirstOrDefault(i => i.Uid == id) ?? throw new ApiError(ShopErrNoMonster, "no such item"));
			foreach (var i in sold) { a.Items.Remove(i); a.Gold += i.Price; }
			return Ok().With("sold_num", sold.Count).With("get_gold", sold.Sum(i => i.Price)).With("gold", a.Gold);
		}
	}
}
