/*
 * Orders unit entries by a user-chosen list of sort keys and then by fixed tie-breakers. The
 * constructor turns each SortInfo into a comparison delegate. Compare walks these delegates in
 * order and returns the first non-zero result, negated when that key's order is Lower. When every
 * key ties, Compare falls back to size (larger first), then database id, then unique id, so two
 * entries tie only when all three match. Each static comparer reads one field and returns a
 * negative, zero or positive value, using a default where per-unit data is missing.
 */
using System;

/// <summary>
/// Pairs a unit instance with its database record; the comparers read stats from whichever side
/// holds them.
/// </summary>
public class Unit_SIM_Monster
{
	public SIM_Monster m_Monster;
	public MonsterDataBase.Monster m_Database;
}

public class UnitEditSort
{
	/// <summary>
	/// Parallel to m_SortInfoArray: index i holds the comparer for key i, or null when that key has
	/// no case below.
	/// </summary>
	private Comparison<Unit_SIM_Monster>[] m_Comparison;
	private UnitEditCommonDefine.SortInfo[] m_SortInfoArray;
	
	public UnitEditSort(UnitEditCommonDefine.SortInfo[] sortInfoArray)
	{
		// With null or empty input, both arrays stay null and Compare uses only the tie-breakers.
		if (sortInfoArray == null || sortInfoArray.Length == 0)
		{
			return;
		}
		
		m_SortInfoArray = new UnitEditCommonDefine.SortInfo[sortInfoArray.Length];
		m_Comparison = new Comparison<Unit_SIM_Monster>[sortInfoArray.Length];
		for (int i = 0; i < sortInfoArray.Length; ++i)
		{
			m_SortInfoArray[i] = sortInfoArray[i];
			m_Comparison[i] = null;
			
			switch (m_SortInfoArray[i].Key)
			{
			case UnitEditCommonDefine.SortKey.Rarity:
				m_Comparison[i] = CompareRarity;
				break;
			case UnitEditCommonDefine.SortKey.Race:
				m_Comparison[i] = CompareRace;
				break;
			case UnitEditCommonDefine.SortKey.Cost:
				m_Comparison[i] = CompareCost;
				break;
			case UnitEditCommonDefine.SortKey.Level:
				m_Comparison[i] = CompareLevel;
				break;
			case UnitEditCommonDefine.SortKey.Attack:
				m_Comparison[i] = CompareAttack;
				break;
			case UnitEditCommonDefine.SortKey.Defense:
				m_Comparison[i] = CompareDefense;
				break;
			case UnitEditCommonDefine.SortKey.Intelli:
				m_Comparison[i] = CompareIntelli;
				break;
			case UnitEditCommonDefine.SortKey.Agility:
				m_Comparison[i] = CompareAgility;
				break;
			case UnitEditCommonDefine.SortKey.Siege:
				m_Comparison[i] = CompareSiege;
				break;
			case UnitEditCommonDefine.SortKey.Range:
				m_Comparison[i] = CompareRange;
				break;
			case UnitEditCommonDefine.SortKey.HeadCount:
				m_Comparison[i] = CompareHeadCount;
				break;
			case UnitEditCommonDefine.SortKey.Stamina:
				m_Comparison[i] = CompareStamina;
				break;
			case UnitEditCommonDefine.SortKey.Edition:
				m_Comparison[i] = CompareEdition;
				break;
			// Keys without a case, such as SkillCount, keep a null entry, which Compare skips.
			default:
				break;
			}
		}	
	}
	
	public int Compare(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
	    for (int i = 0; m_Comparison != null && i < m_Comparison.Length; ++i)
		{
			var c = m_Comparison[i];
			if (c != null)
			{
				int ret = c(monsterA, monsterB);
				if (ret != 0)
				{
					// Lower reverses only the configured keys; the size, id and unique id
					// tie-breakers below always keep their own direction.
					if (m_SortInfoArray[i].Order == UnitEditCommonDefine.SortOrder.Lower)
					{
						ret = -ret;
					}
					
					return ret;
				}
			}
	    }
		
		int diff;
		
		diff = CompareSize(monsterA, monsterB);
		if (diff != 0)
		{
			return diff;
		}
		
		return CompareBase(monsterA, monsterB);
	}
	
	public static int CompareSize(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.size != mdB.size)
		{
			// Reversed operands put larger sizes first: size 3 against size 1 gives 1 - 3 = -2, so
			// A sorts first.
			return mdB.size - mdA.size;
		}
		return 0;
	}
	
	public static int CompareBase(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.id != mdB.id)
		{
			return mdA.id - mdB.id;
		}

		// A unit without unique data gets Int64.MaxValue, so within the same id it sorts after
		// units that have unique data.
		long uidA = monsterA.m_Monster.uniqData != null ? monsterA.m_Monster.uniqData.u_id : Int64.MaxValue;
		long uidB = monsterB.m_Monster.uniqData != null ? monsterB.m_Monster.uniqData.u_id : Int64.MaxValue;
		if (uidA != uidB)
		{
			// Returns -1 or 1, because the long difference cannot be returned as an int.
			return uidA < uidB ? -1 : 1;
		}
	
		return 0;
	}
	
	public static int CompareRarity(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.rarity != mdB.rarity)
		{
			return mdA.rarity - mdB.rarity;
		}

		return 0;
	}
	
	public static int CompareRace(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.race != mdB.race)
		{
			return mdA.race - mdB.race;
		}

		return 0;
	}
	
	public static int CompareCost(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.cost != mdB.cost)
		{
			return mdA.cost - mdB.cost;
		}

		return 0;
	}
	
	public static int CompareLevel(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		// Missing unique data counts as level 1 here, head count 0 and stamina 100 in the
		// comparers below.
		int levelA = monsterA.m_Monster.uniqData != null ? monsterA.m_Monster.uniqData.level : 1;
		int levelB = monsterB.m_Monster.uniqData != null ? monsterB.m_Monster.uniqData.level : 1;
		if (levelA != levelB)
		{
			return levelA - levelB;
		}
		
		return 0;
	}
	
	public static int CompareAttack(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		// Attack and the stats after it are read from the unit instance rather than the database
		// record.
		if (monsterA.m_Monster.attack_m1000 != monsterB.m_Monster.attack_m1000)
		{
			return monsterA.m_Monster.attack_m1000 - monsterB.m_Monster.attack_m1000;
		}
		
		return 0;
	}
	
	public static int CompareDefense(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		if (monsterA.m_Monster.defense_m1000 != monsterB.m_Monster.defense_m1000)
		{
			return monsterA.m_Monster.defense_m1000 - monsterB.m_Monster.defense_m1000;
		}
		
		return 0;
	}

	public static int CompareIntelli(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		if (monsterA.m_Monster.intelli_m1000 != monsterB.m_Monster.intelli_m1000)
		{
			return monsterA.m_Monster.intelli_m1000 - monsterB.m_Monster.intelli_m1000;
		}
		
		return 0;
	}

	public static int CompareAgility(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		if (monsterA.m_Monster.agility_m1000 != monsterB.m_Monster.agility_m1000)
		{
			return monsterA.m_Monster.agility_m1000 - monsterB.m_Monster.agility_m1000;
		}
		
		return 0;
	}
	
	public static int CompareSiege(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		if (monsterA.m_Monster.siege_m1000 != monsterB.m_Monster.siege_m1000)
		{
			return monsterA.m_Monster.siege_m1000 - monsterB.m_Monster.siege_m1000;
		}
		
		return 0;
	}
	
	public static int CompareRange(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		var mdA = monsterA.m_Database;
		var mdB = monsterB.m_Database;
		if (mdA.range != mdB.range)
		{
			return mdA.range - mdB.range;
		}

		return 0;
	}
	
	public static int CompareHeadCount(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		int headCountA = monsterA.m_Monster.uniqData != null ? monsterA.m_Monster.uniqData.hc : 0;
		int headCountB = monsterB.m_Monster.uniqData != null ? monsterB.m_Monster.uniqData.hc : 0;
		if (headCountA != headCountB)
		{
			return headCountA - headCountB;
		}
		
		return 0;
	}
	
	public static int CompareStamina(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		int staminaA = monsterA.m_Monster.uniqData != null ? (int)monsterA.m_Monster.uniqData.stamina : 100;
		int staminaB = monsterB.m_Monster.uniqData != null ? (int)monsterB.m_Monster.uniqData.stamina : 100;
		if (staminaA != staminaB)
		{
			return staminaA - staminaB;
		}
		
		return 0;
	}
	
	public static int CompareEdition(Unit_SIM_Monster monsterA, Unit_SIM_Monster monsterB)
	{
		// A unit with no edition counts as type 0.
		int editionA = monsterA.m_Monster.edition != null ? monsterA.m_Monster.edition.type : 0;
		int editionB = monsterB.m_Monster.edition != null ? monsterB.m_Monster.edition.type : 0;
		if (editionA != editionB)
		{
			return editionA - editionB;
		}
		
		return 0;
	}
}
