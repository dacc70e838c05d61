using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The unit edit screen's data: the player's monsters, commanders, units and fields as
/// MonsterView.do answered them (CUnitEditPrefetch), kept up to date from the replies of the
/// screen's requests. The card data (UnitEditMonsterData, UnitEditCommanderData) refers to the
/// objects and the unit list held here, so an update changes them in place.
/// </summary>
public class UnitEditDataBaseScript : MonoBehaviour
{
	private List<SIM_Monster>		m_MonsterList	= new List<SIM_Monster>();		// 所持モンスター
	private List<SIM_Commander>		m_CommanderList	= new List<SIM_Commander>();	// 所持将軍
	private List<SIM_MonsterUnit>	m_UnitList		= new List<SIM_MonsterUnit>();	// ユニット
	private List<SIM_MonsterTown>	m_TownList		= new List<SIM_MonsterTown>();	// フィールド
	private SIM_Telop				m_Telop			= null;							// 最後の応答のテロップ

	// 合成: ベースのモンスター、その合成の種類、置かれた素材、カード置き場で開くモンスター
	private UnitEditCommonDefine.UnitEditUniqId		m_BaseMonsterUniqId	= null;
	private UnitEditCommonDefine.NetworkType		m_BaseNetworkType	= UnitEditCommonDefine.NetworkType.Unit;
	private Dictionary<UnitEditCommonDefine.NetworkType, List<UnitEditCommonDefine.UnitEditUniqId>>	m_SynthesisList
		= new Dictionary<UnitEditCommonDefine.NetworkType, List<UnitEditCommonDefine.UnitEditUniqId>>();
	private UnitEditCommonDefine.UnitEditUniqId		m_MonsterPageUniqId	= null;

	private int m_MonsterMax;
	private int m_UserCp;
	private int m_UserDp;
	private int m_MonsterDeleteGetCrystal;
	private int m_StatusResetUseCp;
	private int m_MaxAwakeExp;
	private int m_SynthesisCp;		// 合成の価格 (CP)
	private int m_SynthesisDp;		// 合成の価格 (DP)

	/// <summary>
	/// Takes over the MonsterView.do reply; a null one leaves everything empty.
	/// </summary>
	public void Setup(SIM_MonsterView view)
	{
		if (view == null)
		{
			return;
		}
		m_MonsterList = (view.monsters != null) ? new List<SIM_Monster>(view.monsters) : new List<SIM_Monster>();
		m_CommanderList = (view.commanders != null) ? new List<SIM_Commander>(view.commanders) : new List<SIM_Commander>();
		m_UnitList.Clear();
		if (view.units != null)
		{
			m_UnitList.AddRange(view.units);
		}
		m_TownList = (view.towns != null) ? new List<SIM_MonsterTown>(view.towns) : new List<SIM_MonsterTown>();
		m_MonsterMax = view.monster_max;
		m_UserCp = view.user_cp;
		m_UserDp = view.user_dp;
		m_MonsterDeleteGetCrystal = view.monster_delete_get_crystal;
		m_StatusResetUseCp = view.status_reset_use_cp;
		m_MaxAwakeExp = view.max_awake_exp;
	}

	// ================================================================ 参照

	public int GetUserCp()					{ return m_UserCp; }
	public int GetUserDp()					{ return m_UserDp; }
	public int GetMonsterMax()				{ return m_MonsterMax; }
	public int GetMonsterDeleteGetCrystal()	{ return m_MonsterDeleteGetCrystal; }
	public int GetStatusResetUseCp()		{ return m_StatusResetUseCp; }
	public int GetMaxAwakeExp()				{ return m_MaxAwakeExp; }
	public SIM_Telop GetSimTelop()			{ return m_Telop; }
	public int GetSynthesisCp()				{ return m_SynthesisCp; }
	public int GetSynthesisDp()				{ return m_SynthesisDp; }
	public UnitEditCommonDefine.UnitEditUniqId GetBaseMonsterUniqId()	{ return m_BaseMonsterUniqId; }

	public List<SIM_MonsterUnit> GetSimMonsterUnit()
	{
		return m_UnitList;
	}

	/// <summary>
	/// The owned monsters as cards.
	/// </summary>
	public List<UnitEditCommonDefine.CardData> GetMonsterList()
	{
		return m_MonsterList.ConvertAll(_monster => new UnitEditCommonDefine.CardData(new UnitEditMonsterData(_monster, m_UnitList)));
	}

	/// <summary>
	/// The owned commanders as cards.
	/// </summary>
	public List<UnitEditCommonDefine.CardData> GetCommanderList()
	{
		return m_CommanderList.ConvertAll(_commander => new UnitEditCommonDefine.CardData(new UnitEditCommanderData(_commander, m_UnitList)));
	}

	/// <summary>
	/// The monster of that id (owned or still in the presents); null when there is none.
	/// </summary>
	public SIM_Monster GetMonsterData(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		return m_MonsterList.Find(_monster => UnitEditCommonDefine.UnitEditUniqId.Equals(uniqId, new UnitEditCommonDefine.UnitEditUniqId(_monster)));
	}

	/// <summary>
	/// The monsters of those ids, in their order; an id with no monster is left out.
	/// </summary>
	public List<SIM_Monster> GetMonsterDataList(UnitEditCommonDefine.UnitEditUniqId[] uniqIdArray)
	{
		List<SIM_Monster> list = new List<SIM_Monster>();
		if (uniqIdArray == null)
		{
			return list;
		}
		foreach (UnitEditCommonDefine.UnitEditUniqId uniqId in uniqIdArray)
		{
			SIM_Monster monster = GetMonsterData(uniqId);
			if (monster != null)
			{
				list.Add(monster);
			}
		}
		return list;
	}

	/// <summary>
	/// The commander of that unique id; null when there is none.
	/// </summary>
	public SIM_Commander GetCommander(long uniqId)
	{
		return m_CommanderList.Find(_commander => _commander.uniqData != null && _commander.uniqData.u_id == uniqId);
	}

	/// <summary>
	/// The field of that id; null when the player has none there.
	/// </summary>
	public UnitEditFieldData GetFieldData(int fieldId)
	{
		SIM_MonsterTown town = m_TownList.Find(_town => _town.field_id == fieldId);
		return (town != null) ? new UnitEditFieldData(town) : null;
	}

	/// <summary>
	/// The fields the player has units in, in the reply's order.
	/// </summary>
	public List<UnitEditFieldData> GetFieldDataList()
	{
		return m_TownList.ConvertAll(_town => new UnitEditFieldData(_town));
	}

	/// <summary>
	/// The units of that field (field 0: the units on no field), in deck order.
	/// </summary>
	public List<UnitEditUnitData> GetUnitList(int fieldId)
	{
		List<SIM_MonsterUnit> units = m_UnitList.FindAll(_unit => _unit.field_id == fieldId);
		units.Sort((a, b) => a.deck_idx.CompareTo(b.deck_idx));
		return units.ConvertAll(_unit => new UnitEditUnitData(_unit, this));
	}

	// ================================================================ 更新

	/// <summary>
	/// Takes over the monsters a reply sends: each replaces the one of the same id in place, a
	/// new one is added.
	/// </summary>
	public void updateMonsterList(SIM_Monster[] monsters)
	{
		foreach (SIM_Monster monster in monsters)
		{
			SIM_Monster old = GetMonsterData(new UnitEditCommonDefine.UnitEditUniqId(monster));
			if (old != null)
			{
				copyFields(monster, old);
			}
			else
			{
				m_MonsterList.Add(monster);
			}
		}
	}

	/// <summary>
	/// The monster of that id is no longer the player's (used up in a synthesis).
	/// </summary>
	public void DeleteMonster(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		m_MonsterList.RemoveAll(_monster => UnitEditCommonDefine.UnitEditUniqId.Equals(uniqId, new UnitEditCommonDefine.UnitEditUniqId(_monster)));
	}

	/// <summary>
	/// Takes over the units a reply sends (the whole list).
	/// </summary>
	public void updateUnitList(SIM_MonsterUnit[] units)
	{
		m_UnitList.Clear();
		m_UnitList.AddRange(units);
	}

	/// <summary>
	/// Takes over a commander a reply sends, in place of the one of the same unique id.
	/// </summary>
	public void RefreshCommander(SIM_Commander commander)
	{
		if (commander == null || commander.uniqData == null)
		{
			return;
		}
		SIM_Commander old = GetCommander(commander.uniqData.u_id);
		if (old != null)
		{
			copyFields(commander, old);
		}
		else
		{
			m_CommanderList.Add(commander);
		}
	}

	/// <summary>
	/// Takes over what a request's reply says of the player's data: monsters, units, commanders,
	/// CP, DP, the monster cap, the prices and the telop, each only when the reply has it.
	/// </summary>
	public void updateFromReply(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("monsters"))
		{
			SIM_Monster[] monsters;
			ServerUtility.Parse_SIM_Monsters(dict, out monsters);
			if (monsters != null)
			{
				updateMonsterList(monsters);
			}
		}
		if (dict.ContainsKey("units"))
		{
			SIM_MonsterUnit[] units;
			ServerUtility.Parse_SIM_MonsterUnits(dict, out units);
			if (units != null)
			{
				updateUnitList(units);
			}
		}
		if (dict.ContainsKey("commanders"))
		{
			SIM_Commander[] commanders;
			ServerUtility.Parse_SIM_Commander(dict["commanders"], out commanders);
			if (commanders != null)
			{
				foreach (SIM_Commander commander in commanders)
				{
					RefreshCommander(commander);
				}
			}
		}
		m_UserCp = ServerUtility.ToInt32(dict, "user_cp", m_UserCp);
		m_UserDp = ServerUtility.ToInt32(dict, "user_dp", m_UserDp);
		m_MonsterMax = ServerUtility.ToInt32(dict, "monster_max", m_MonsterMax);
		m_MonsterDeleteGetCrystal = ServerUtility.ToInt32(dict, "monster_delete_get_crystal", m_MonsterDeleteGetCrystal);
		m_StatusResetUseCp = ServerUtility.ToInt32(dict, "status_reset_use_cp", m_StatusResetUseCp);
		m_MaxAwakeExp = ServerUtility.ToInt32(dict, "max_awake_exp", m_MaxAwakeExp);
		m_SynthesisCp = ServerUtility.ToInt32(dict, "synthesis_cp", m_SynthesisCp);
		m_SynthesisDp = ServerUtility.ToInt32(dict, "synthesis_dp", m_SynthesisDp);

		m_Telop = null;
		if (dict.ContainsKey("telop"))
		{
			ServerUtility.Parse_SIM_TelopData(dict, out m_Telop);
		}
	}

	// ================================================================ 合成

	/// <summary>
	/// The monster put as the base of a synthesis of that kind (skill up, skill learning,
	/// awakening); the materials put before are let go.
	/// </summary>
	public void SetBaseMonster(UnitEditCommonDefine.NetworkType networkType, UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		m_BaseMonsterUniqId = uniqId;
		m_BaseNetworkType = networkType;
		m_SynthesisList.Clear();
	}

	/// <summary>
	/// The base was taken back: no base and no materials.
	/// </summary>
	public void ResetBaseMonster()
	{
		m_BaseMonsterUniqId = null;
		m_SynthesisList.Clear();
	}



	/// <summary>
	/// The card file opens on the page of that monster.
	/// </summary>
	public void SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		m_MonsterPageUniqId = uniqId;
	}


	/// <summary>
	/// The materials put on the base for a synthesis of that kind, in the order they were put.
	/// </summary>
	public List<UnitEditCommonDefine.UnitEditUniqId> GetSynthesisList(UnitEditCommonDefine.NetworkType networkType)
	{
		List<UnitEditCommonDefine.UnitEditUniqId> list;
		if (!m_SynthesisList.TryGetValue(networkType, out list))
		{
			list = new List<UnitEditCommonDefine.UnitEditUniqId>();
			m_SynthesisList[networkType] = list;
		}
		return list;
	}

	public void AppendSynthesisList(UnitEditCommonDefine.NetworkType networkType, UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		List<UnitEditCommonDefine.UnitEditUniqId> list = GetSynthesisList(networkType);
		if (!list.Contains(uniqId))
		{
			list.Add(uniqId);
		}
	}

	public void DeleteSynthesisList(UnitEditCommonDefine.NetworkType networkType, UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		GetSynthesisList(networkType).Remove(uniqId);
	}

	/// <summary>
	/// Sets the CP after a purchase.
	/// </summary>
	public void SetUserCp(int cp)
	{
		m_UserCp = cp;
	}

	// Copies every field, so that what refers to the old object sees the new data.
	private static void copyFields<T>(T src, T dst)
	{
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			field.SetValue(dst, field.GetValue(src));
		}
	}
}
