// Stand-in for the game's server: the unit edit area (the monsters, commanders and units to edit, their requests, and the commander awakening menu).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	// Unit edit. The monsters and commanders, DP, awake items and the price and rate of an
	// awakening are the account's shop state (Api.Shop.cs); the units (decks), the status points
	// of each monster and the unit edit prices are the account's own part, seeded once from the
	// seed's "unit_edit" section. A monster given as a material adds awake_add_exp to the base's
	// awake experience.
	public static partial class Api
	{
		public const int UnitEditErrBadUnit = 1201;			// fatal: no unit / slot of that index
		public const int UnitEditErrNotFormed = 10201;		// the unit has no commander or no monster
		public const int UnitEditErrNoPoints = 10202;		// no status points given, or more than the monster has left
		public const int UnitEditErrSkill = 10203;			// the skill is at its highest level, learnt already, or no slot is free
		const int UnitEditPositions = 6;					// positions in a unit (GameDef.DECK_POSITION_MAX)

		// A unit: its commander and its monsters, each with the positions (bit mask of 0-5, front row
		// 0-2, back row 3-5) it stands on.
		sealed class UnitEditDeck { public int Idx, FieldId; public long CommanderUid; public Dictionary<long, int> Monsters = new Dictionary<long, int>(); }
		sealed class UnitEditPoints { public int Remain, Attack, Defense, Intelli, Agility, Fixed, Init; }

		sealed class UnitEditAccount
		{
			public List<UnitEditDeck> Decks = new List<UnitEditDeck>();
			public Dictionary<long, UnitEditPoints> Points = new Dictionary<long, UnitEditPoints>();
			public int StatusRemain, DeleteGetCrystal, StatusResetUseCp, MaxAwakeExp, AwakeAddExp, HeadcountMax;
			public int SkillUpCp, SkillUpDp, SkillLearnCp, SkillLearnDp;
		}

		static UnitEditAccount UnitEditA(Call c)
		{
			var t = Town(c);
			return c.Account.Part("unit_edit", () =>
			{
				var s = c.State.Seed["unit_edit"] as JsonObject ?? new JsonObject();
				var u = new UnitEditAccount
				{
					StatusRemain = (int?)s["status_remain"] ?? 0, DeleteGetCrystal = (int?)s["monster_delete_get_crystal"] ?? 0,
					StatusResetUseCp = (int?)s["status_reset_use_cp"] ?? 0, MaxAwakeExp = (int?)s["max_awake_exp"] ?? 0,
					AwakeAddExp = (int?)s["awake_add_exp"] ?? 0, HeadcountMax = (int?)s["headcount_max"] ?? 0,
					SkillUpCp = (int?)s["skill_up_cp"] ?? 0, SkillUpDp = (int?)s["skill_up_dp"] ?? 0,
					SkillLearnCp = (int?)s["skill_learn_cp"] ?? 0, SkillLearnDp = (int?)s["skill_learn_dp"] ?? 0,
				};
				// unit_max units in the town; the seed's units first, their monsters on positions 0, 1, ...
				var units = (s["units"] as JsonArray) ?? new JsonArray();
				int count = Math.Max((int?)s["unit_max"] ?? 5, units.Count);
				for (int k = 0; k < count; k++)
				{
					var deck = new UnitEditDeck { Idx = k, FieldId = t.FieldId };
					if (k < units.Count)
					{
						deck.CommanderUid = (long?)units[k]["commander"] ?? 0;
						var ms = (units[k]["monsters"] as JsonArray) ?? new JsonArray();
						for (int i = 0; i < ms.Count && i < UnitEditPositions; i++) deck.Monsters[(long)ms[i]] = 1 << i;
					}
					u.Decks.Add(deck);
				}
				return u;
			});
		}

		// The status points of an owned monster, made on first use with the seed's starting points.
		static UnitEditPoints UnitEditPointsOf(UnitEditAccount u, long uid)
		{
			if (!u.Points.TryGetValue(uid, out var p)) u.Points[uid] = p = new UnitEditPoints { Remain = u.StatusRemain };
			return p;
		}

		// A monster or commander that is no longer owned (released, sold) leaves its slot.
		static void UnitEditPrune(UnitEditAccount u, ShopAccount a)
		{
			foreach (var d in u.Decks)
			{
				if (d.CommanderUid > 0 && !a.Commanders.Any(x => x.Uid == d.CommanderUid)) d.CommanderUid = 0;
				foreach (var uid in d.Monsters.Keys.ToList())
					if (!a.Monsters.Any(x => x.Uid == uid)) d.Monsters.Remove(uid);
			}
		}

		static object UnitEditMonsterJson(Call c, UnitEditAccount u, ShopMonster m)
		{
			var j = ShopMonsterJson(ShopW(c), m.MId, m);
			int state = m.AuctionId >= 0 ? 5 : u.Decks.Any(d => d.Monsters.ContainsKey(m.Uid)) ? 1 : 0;
			j["uniqData"]["state"] = state;
			var p = UnitEditPointsOf(u, m.Uid);
			j["statusPoint"] = new JsonObject
			{
				["remain"] = p.Remain, ["attack"] = p.Attack, ["defense"] = p.Defense, ["intelli"] = p.Intelli, ["agility"] = p.Agility,
				["_fixed"] = p.Fixed, ["_init"] = p.Init,
			};
			j["awake"] = new JsonObject { ["add_exp"] = u.AwakeAddExp };
			return j;
		}

		static object UnitEditCommanderJson(Call c, UnitEditAccount u, ShopCommander cm)
		{
			var j = ShopCommanderJson(c, cm);
			((Dictionary<string, object>)j["uniqData"])["state"] = u.Decks.Any(d => d.CommanderUid == cm.Uid) ? 1 : 0;
			return j;
		}

		// The masters of the monsters (names, kinds, card art), the commanders (post, rarity, card art,
		// name and the positions they can lead from) and the monster skills (names, level caps by
		// awake experience): the seed's unit_edit "master", which AUTH brings.
		static Dictionary<string, object> UnitEditMasters(Call c, Dictionary<string, object> reply)
		{
			foreach (var kv in UnitEditMaster(c)) reply[kv.Key] = kv.Value?.DeepClone();
			return reply;
		}

		static JsonObject UnitEditMaster(Call c) { return (c.State.Seed["unit_edit"] as JsonObject)?["master"] as JsonObject ?? new JsonObject(); }

		static JsonObject UnitEditCommanderMaster(Call c, int cId)
		{
			return ((UnitEditMaster(c)["commanders"] as JsonArray) ?? new JsonArray()).OfType<JsonObject>().FirstOrDefault(x => (int?)x["id"] == cId);
		}

		static List<object> UnitEditUnitsJson(UnitEditAccount u)
		{
			return u.Decks.Select(d => (object)new Dictionary<string, object>
			{
				{ "commander", new Dictionary<string, object> { { "uniq_id", d.CommanderUid }, { "posmask", 0 } } },
				{ "monsters", d.Monsters.Select(x => (object)new Dictionary<string, object> { { "uniq_id", x.Key }, { "posmask", x.Value } }).ToList() },
				{ "deck_idx", d.Idx }, { "field_id", d.FieldId },
			}).ToList();
		}

		static Dictionary<string, object> UnitEditTelop(string line)
		{
			return new Dictionary<string, object> { { "telop", new List<object> { line } } };
		}

		// The monsters, commanders and units to edit, with the town they stand in, the player's CP
		// (always 0) and DP, and the prices of the screen's requests.
		[Route("MonsterView.do")]
		static Dictionary<string, object> UnitEditMonsterView(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c); var t = Town(c);
			UnitEditPrune(u, a);
			int headcount = u.Decks.Where(d => d.FieldId == t.FieldId).SelectMany(d => d.Monsters.Keys)
				.Sum(x => { var m = a.Monsters.FirstOrDefault(y => y.Uid == x); return m == null ? 0 : (int?)ShopMonsterJson(ShopW(c), m.MId, m)["uniqData"]["hc"] ?? 0; });
			return Ok().With("to_field_id", c.Int("to_field_id")).With("from_field_id", t.FieldId)
				.With("reinforcement", c.Int("reinforcement")).With("monster_lair", c.Int("monster_lair"))
				.With("monsters", a.Monsters.Select(m => UnitEditMonsterJson(c, u, m)).ToList())
				.With("commanders", a.Commanders.Select(cm => UnitEditCommanderJson(c, u, cm)).ToList())
				.With("units", UnitEditUnitsJson(u))
				.With("towns", new List<object> { new Dictionary<string, object>
					{ { "field_id", t.FieldId }, { "field_name", t.Name }, { "headcount_now", headcount }, { "headcount_max", u.HeadcountMax } } })
				.With("monster_max", a.MonsterMax).With("user_cp", 0).With("user_dp", a.Dp)
				.With("monster_delete_get_crystal", u.DeleteGetCrystal).With("status_reset_use_cp", u.StatusResetUseCp)
				.With("max_awake_exp", u.MaxAwakeExp).With("tutorial_mode", 0).With("tutorial_val", 0);
		}

		// Gives back the status points put in a monster, for status_reset_use_cp CP: with CP always
		// 0, a reset that costs CP fails.
		[Route("MonsterStatusReset.do")]
		static Dictionary<string, object> UnitEditMonsterStatusReset(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			if (u.StatusResetUseCp > 0) return Error(ShopErrNotEnoughCp, "not enough CP");
			var p = UnitEditPointsOf(u, m.Uid);
			p.Remain += p.Attack + p.Defense + p.Intelli + p.Agility;
			p.Attack = p.Defense = p.Intelli = p.Agility = 0;
			return Ok().With("monsters", new List<object> { UnitEditMonsterJson(c, u, m) }).With("user_cp", 0)
				.With("telop", UnitEditTelop("Status points reset"));
		}

		// Puts status points of a monster into its attack, defense, intelligence and agility; together
		// they must be some, and no more than it has left.
		[Route("MonsterStatusUp.do")]
		static Dictionary<string, object> UnitEditMonsterStatusUp(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			var p = UnitEditPointsOf(u, m.Uid);
			int[] add = { c.Int("attack"), c.Int("defense"), c.Int("intelli"), c.Int("agility") };
			if (add.Any(x => x < 0) || add.Sum() <= 0 || add.Sum() > p.Remain) return Error(UnitEditErrNoPoints, "not enough status points");
			p.Remain -= add.Sum();
			p.Attack += add[0]; p.Defense += add[1]; p.Intelli += add[2]; p.Agility += add[3];
			return Ok().With("monsters", new List<object> { UnitEditMonsterJson(c, u, m) })
				.With("telop", UnitEditTelop("Status points shared out"));
		}

		// What a unit request changes: the units, and every owned monster and commander with its
		// state (in a unit or not).
		static Dictionary<string, object> UnitEditUnitsReply(Call c, ShopAccount a, UnitEditAccount u)
		{
			return Ok().With("units", UnitEditUnitsJson(u))
				.With("monsters", a.Monsters.Select(m => UnitEditMonsterJson(c, u, m)).ToList())
				.With("commanders", a.Commanders.Select(cm => UnitEditCommanderJson(c, u, cm)).ToList());
		}

		static UnitEditDeck UnitEditDeckOf(UnitEditAccount u, Call c)
		{
			return u.Decks.FirstOrDefault(d => d.Idx == c.Int("unit_idx") && d.FieldId == c.Int("field_id"))
				?? throw new ApiError(UnitEditErrBadUnit, "no such unit");
		}

		// Puts an owned monster on a position (0-5) of a unit. The monster leaves the unit it was in,
		// and what stood on that position takes its old place there (or goes back to the card file).
		[Route("MonsterUnitSet.do")]
		static Dictionary<string, object> UnitEditMonsterUnitSet(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			if (m.AuctionId >= 0) return Error(ShopErrListed, "the monster is up for auction");
			var deck = UnitEditDeckOf(u, c);
			int pos = c.Int("position");
			if (pos < 0 || pos >= UnitEditPositions) throw new ApiError(UnitEditErrBadUnit, "no such position");
			var from = u.Decks.FirstOrDefault(d => d.Monsters.ContainsKey(m.Uid));
			int fromMask = from != null ? from.Monsters[m.Uid] : 0;
			from?.Monsters.Remove(m.Uid);
			foreach (var old in deck.Monsters.Where(x => (x.Value & (1 << pos)) != 0).ToList())
			{
				deck.Monsters.Remove(old.Key);
				if (from != null) from.Monsters[old.Key] = fromMask;
			}
			deck.Monsters[m.Uid] = 1 << pos;
			return UnitEditUnitsReply(c, a, u);
		}

		// Takes an owned monster out of its unit.
		[Route("MonsterUnitClear.do")]
		static Dictionary<string, object> UnitEditMonsterUnitClear(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var m = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			foreach (var d in u.Decks) d.Monsters.Remove(m.Uid);
			return UnitEditUnitsReply(c, a, u);
		}

		// Makes an owned commander lead a unit; the commander that led it takes this one's old
		// place (or goes back to the card file).
		[Route("CommanderUnitSet.do")]
		static Dictionary<string, object> UnitEditCommanderUnitSet(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var cm = a.Commanders.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such commander");
			var deck = UnitEditDeckOf(u, c);
			long old = deck.CommanderUid;
			foreach (var d in u.Decks) if (d.CommanderUid == cm.Uid) d.CommanderUid = old;
			deck.CommanderUid = cm.Uid;
			return UnitEditUnitsReply(c, a, u);
		}

		// Takes an owned commander out of the unit it leads.
		[Route("CommanderUnitClear.do")]
		static Dictionary<string, object> UnitEditCommanderUnitClear(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var cm = a.Commanders.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such commander");
			foreach (var d in u.Decks) if (d.CommanderUid == cm.Uid) d.CommanderUid = 0;
			return UnitEditUnitsReply(c, a, u);
		}

		// Fills a unit: the first free commander leads it when none does, and the free monsters
		// (in no unit, not up for auction), those of the most head count first, take its empty
		// positions.
		[Route("MonsterUnitAutoSet.do")]
		static Dictionary<string, object> UnitEditMonsterUnitAutoSet(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c); var w = ShopW(c);
			UnitEditPrune(u, a);
			var deck = UnitEditDeckOf(u, c);
			if (deck.CommanderUid <= 0)
				deck.CommanderUid = a.Commanders.Where(x => !u.Decks.Any(d => d.CommanderUid == x.Uid)).Select(x => x.Uid).FirstOrDefault();
			var free = a.Monsters.Where(m => m.AuctionId < 0 && !u.Decks.Any(d => d.Monsters.ContainsKey(m.Uid)))
				.OrderByDescending(m => (int?)ShopMonsterJson(w, m.MId, m)["uniqData"]["hc"] ?? 0).ToList();
			int used = deck.Monsters.Values.Aggregate(0, (x, y) => x | y);
			for (int pos = 0; pos < UnitEditPositions && free.Count > 0; pos++)
			{
				if ((used & (1 << pos)) != 0) continue;
				deck.Monsters[free[0].Uid] = 1 << pos;
				free.RemoveAt(0);
			}
			return UnitEditUnitsReply(c, a, u);
		}

		// The base of a synthesis (an owned monster) and the owned monsters that can be its
		// materials: those in no unit, not up for auction, other than the base.
		static Dictionary<string, object> UnitEditMaterials(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var b = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			var list = a.Monsters.Where(m => m == b || (m.AuctionId < 0 && !u.Decks.Any(d => d.Monsters.ContainsKey(m.Uid)))).ToList();
			return Ok().With("monsters", list.Select(m => UnitEditMonsterJson(c, u, m)).ToList());
		}

		// The base of a synthesis and one page (0-based) of the monsters in the presents, which can
		// be its materials.
		static Dictionary<string, object> UnitEditPresentMaterials(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c); var w = ShopW(c);
			var b = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			var all = a.Presents.Where(p => p.Kind == "monster").ToList();
			int pageMax = Math.Max(1, (all.Count + ShopPresentPage - 1) / ShopPresentPage);
			int page = Math.Clamp(c.Int("page"), 0, pageMax - 1);
			var items = new List<object> { UnitEditMonsterJson(c, u, b) };
			items.AddRange(all.Skip(page * ShopPresentPage).Take(ShopPresentPage).Select(p => (object)UnitEditPresentJson(w, u, p)));
			return Ok().With("monsters", items).With("page", page).With("page_max", pageMax);
		}

		static JsonObject UnitEditPresentJson(ShopWorld w, UnitEditAccount u, ShopPresent p)
		{
			var j = ShopMonsterJson(w, p.MId, null, p.Id);
			j["awake"] = new JsonObject { ["add_exp"] = u.AwakeAddExp };
			return j;
		}

		// The skill up's and the skill learning's materials come with their price (CP and DP) and the player's DP.
		[Route("SkillUpList.do")]
		static Dictionary<string, object> UnitEditSkillUpList(Call c)
		{
			var u = UnitEditA(c);
			return UnitEditMaterials(c).With("synthesis_cp", u.SkillUpCp).With("synthesis_dp", u.SkillUpDp).With("user_cp", 0).With("user_dp", ShopA(c).Dp);
		}

		[Route("SkillLearnList.do")]
		static Dictionary<string, object> UnitEditSkillLearnList(Call c)
		{
			var u = UnitEditA(c);
			return UnitEditMaterials(c).With("synthesis_cp", u.SkillLearnCp).With("synthesis_dp", u.SkillLearnDp).With("user_cp", 0).With("user_dp", ShopA(c).Dp);
		}

		[Route("MonsterAwakeList.do")]
		static Dictionary<string, object> UnitEditMonsterAwakeList(Call c) { return UnitEditMaterials(c); }

		[Route("SkillUpPresentList.do")]
		static Dictionary<string, object> UnitEditSkillUpPresentList(Call c) { return UnitEditPresentMaterials(c); }

		[Route("MonsterAwakePresentList.do")]
		static Dictionary<string, object> UnitEditMonsterAwakePresentList(Call c) { return UnitEditPresentMaterials(c); }

		// The skills of an owned monster: its own once a synthesis changed them, else those of its kind.
		static JsonArray UnitEditSkills(Call c, ShopMonster m)
		{
			return m.Skills ??= (ShopMonsterJson(ShopW(c), m.MId)["skills"]?.DeepClone() as JsonArray) ?? new JsonArray();
		}

		// A synthesis: the base and its materials (owned monsters other than the base, each once, waiting in no unit and
		// not up for auction, as many as given, at least one), paid in DP (CP, always 0, pays for nothing). The materials
		// are used up; the reply brings the base back.
		static Dictionary<string, object> UnitEditSynthesis(Call c, IEnumerable<long> uids, int max, int cp, int dp, Func<ShopMonster, List<ShopMonster>, Dictionary<string, object>> combine)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var b = a.Monsters.FirstOrDefault(x => x.Uid == c.Long("u_id")) ?? throw new ApiError(ShopErrNoMonster, "no such monster");
			var adds = uids.Distinct().Select(x => a.Monsters.FirstOrDefault(m => m.Uid == x && m != b && m.AuctionId < 0 && !u.Decks.Any(d => d.Monsters.ContainsKey(x)))).ToList();
			if (adds.Count == 0 || adds.Count > max || adds.Contains(null)) return Error(ShopErrNoMaterial, "no material");
			if (c.Int("use_cp") != 0 && cp > 0) return Error(ShopErrNotEnoughCp, "not enough CP");
			if (c.Int("use_cp") == 0 && a.Dp < dp) return Error(ShopErrNotEnoughDp, "not enough DP");
			var reply = combine(b, adds);
			if ((int)reply["res_code"] != 0) return reply;
			if (c.Int("use_cp") == 0) a.Dp -= dp;
			foreach (var m in adds) { a.Monsters.Remove(m); u.Points.Remove(m.Uid); }
			return reply.With("monsters", new List<object> { UnitEditMonsterJson(c, u, b) }).With("user_cp", 0).With("user_dp", a.Dp);
		}

		// Raises the base's skill of the given slot: each material gives 100 experience, 200 when any of them has that skill
		// too (a great success, one for the synthesis); every 100 a level, up to the cap that the monster's awake experience
		// (0 here) gives the slot (the first slot's "max", the others' "max_2" ...).
		[Route("SkillUpExec.do")]
		static Dictionary<string, object> UnitEditSkillUpExec(Call c)
		{
			var u = UnitEditA(c);
			var uids = c.Str("add_u_ids").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => long.TryParse(x, out var v) ? v : 0);
			return UnitEditSynthesis(c, uids, 5, u.SkillUpCp, u.SkillUpDp, (b, adds) =>
			{
				var skills = UnitEditSkills(c, b);
				int idx = c.Int("skill_idx");
				if (idx < 0 || idx >= skills.Count || ((int?)skills[idx]["id"] ?? 0) == 0) return Error(UnitEditErrSkill, "no such skill");
				var skill = skills[idx];
				int id = (int)skill["id"];
				const int awakeExp = 0;
				var level = ((UnitEditMaster(c)["levels"] as JsonArray) ?? new JsonArray()).LastOrDefault(x => ((int?)x["exp"] ?? 0) <= awakeExp);
				int max = (int?)level?[idx == 0 ? "max" : "max_" + (idx + 1)] ?? 1;
				if ((int)skill["lv"] >= max) return Error(UnitEditErrSkill, "the skill is at its highest level");
				bool great = adds.Any(m => UnitEditSkills(c, m).Any(x => (int?)x["id"] == id));
				int exp = adds.Count * (great ? 200 : 100);
				int lv = (int)skill["lv"], next = (int)skill["exp_next"] - exp;
				for (; next <= 0 && lv < max; lv++) next += 100;
				skill["lv"] = lv;
				skill["exp_next"] = lv < max ? next : 0;
				return Ok().With("result", great ? 2 : 1).With("add_exp", exp).With("telop", UnitEditTelop("Skill raised"));
			});
		}

		// The base learns the material's first skill in its first free slot (always, the success rate being 100).
		[Route("SkillLearnExec.do")]
		static Dictionary<string, object> UnitEditSkillLearnExec(Call c)
		{
			var u = UnitEditA(c);
			return UnitEditSynthesis(c, new[] { c.Long("add_u_id") }, 1, u.SkillLearnCp, u.SkillLearnDp, (b, adds) =>
			{
				var skills = UnitEditSkills(c, b);
				var learnt = UnitEditSkills(c, adds[0]).FirstOrDefault();
				if (learnt == null || skills.Any(x => (int?)x["id"] == (int?)learnt["id"])) return Error(UnitEditErrSkill, "the skill is learnt already");
				if (skills.Count >= 5) return Error(UnitEditErrSkill, "no free skill slot");
				skills.Add(new JsonObject { ["id"] = (int)learnt["id"], ["lv"] = 1, ["rate"] = (int?)learnt["rate"] ?? 0, ["exp_total"] = 0, ["exp_next"] = 100 });
				return Ok().With("result", 1).With("telop", UnitEditTelop("Skill learnt"));
			});
		}

		// Enters a unit of the field in an arena (field_mode: the regulation, 10 rank, 0 public,
		// 2 free), as ArenaUnitEntry.do does; the unit must be led by a commander and hold a monster.
		[Route("MonsterEntryExec.do")]
		static Dictionary<string, object> UnitEditMonsterEntryExec(Call c)
		{
			var a = ShopA(c); var u = UnitEditA(c);
			UnitEditPrune(u, a);
			var deck = UnitEditDeckOf(u, c);
			if (deck.CommanderUid <= 0 || deck.Monsters.Count == 0) return Error(UnitEditErrNotFormed, "the unit has no commander or no monster");
			var me = ArenaPlayerOf(c.State, c.Account);
			if (me.Teams.Count == 0) return Error(ErrArenaNotRegistered, "no unit to enter");
			me.Entries[c.Int("field_mode")] = new ArenaEntry { FieldId = deck.FieldId, UnitNo = deck.Idx };
			return Ok().With("telop", UnitEditTelop("Unit " + (deck.Idx + 1) + " entered"));
		}

		// CP is always 0; every commander costs the same DP at the same rate, and no CP price or
		// retry is offered.
		[Route("CommanderAwakeList.do")]
		static Dictionary<string, object> UnitEditCommanderAwakeList(Call c)
		{
			var a = ShopA(c);
			return Ok().With("user_cp", 0).With("user_dp", a.Dp)
				.With("awake_item", a.AwakeItems.ToList())
				.With("commanders_awake", a.Commanders.Select(x => (object)new Dictionary<string, object>
				{
					{ "u_id", x.Uid }, { "cp", 0 }, { "dp", a.AwakeDp }, { "rate_cp", 0 }, { "rate_dp", a.AwakeRate }, { "can_retry_cp", 0 }, { "retry_cp", 0 },
				}).ToList())
				.With("commanders", a.Commanders.Select(x => (object)ShopCommanderJson(c, x)).ToList());
		}
	}
}
