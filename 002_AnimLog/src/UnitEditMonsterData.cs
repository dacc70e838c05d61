using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster card data, plus the unit it is set in, looked up by unique id.
/// </summary>
public class UnitEditMonsterData
{
	private SIM_Monster m_Monster;

	private List<SIM_MonsterUnit> m_UnitList;

	public UnitEditMonsterData(SIM_Monster monster, List<SIM_MonsterUnit> unitList)
	{
		m_Monster = monster;
		m_UnitList = unitList;
	}

	public SIM_Monster GetSimMonster()
	{
		return m_Monster;
	}

	public int GetMonsterId()
	{
		return m_Monster.m_id;
	}

	public int GetCardIndex()
	{
		return m_Monster.m_id;
	}

	public UnitEditCommonDefine.UnitEditUniqId GetUniqId()
	{
		return new UnitEditCommonDefine.UnitEditUniqId(m_Monster);
	}

	/// <summary>
	/// The monster's head count (its HP on the board); 0 for a monster not owned yet.
	/// </summary>
	public int GetHP()
	{
		return (m_Monster.uniqData != null) ? m_Monster.uniqData.hc : 0;
	}

	/// <summary>
	/// A monster not owned yet (a present) waits.
	/// </summary>
	public UnitEditCommonDefine.MonsterState GetState()
	{
		if (m_Monster.uniqData == null)
		{
			return UnitEditCommonDefine.MonsterState.Wait;
		}

		return (UnitEditCommonDefine.MonsterState)m_Monster.uniqData.state;
	}

	/// <summary>
	/// The unit one of whose monster slots holds this monster; null when it is in none.
	/// </summary>
	public SIM_MonsterUnit getUnit()
	{
		if (m_UnitList == null || m_Monster.uniqData == null)
		{
			return null;
		}

		long uniqId = m_Monster.uniqData.u_id;
		return m_UnitList.Find(u => u.monsters != null && Array.Exists(u.monsters, m => m != null && m.uniq_id == uniqId));
	}

	public int GetUnitIndex()
	{
		var unit = getUnit();
		if (unit != null)
		{
			return unit.deck_idx;
		}
		// -1 means the monster is not in any unit.
		return -1;
	}

	public int GetFieldId()
	{
		var unit = getUnit();
		if (unit != null)
		{
			return unit.field_id;
		}
		// 0 means the monster has no unit, so no field.
		return 0;
	}

	/// <summary>
	/// True while the monster has status points from its level-ups still to share out.
	/// </summary>
	public bool IsLevelUp()
	{
		return m_Monster.statusPoint != null && m_Monster.statusPoint.remain > 0;
	}

	public bool IsSizeL()
	{
		var monster = AppGlobal.GetMonster(m_Monster.m_id);
		return monster != null && monster.size == GameDef.MONSTER_SIZE_L;
	}
}
