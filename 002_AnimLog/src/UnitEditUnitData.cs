using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unit (deck) of the unit edit screen: its field and deck number, its commander and the
/// monsters in its slots, looked up in the screen's data by unique id.
/// </summary>
public class UnitEditUnitData
{
	private SIM_MonsterUnit			m_Unit;
	private UnitEditDataBaseScript	m_DataBase;

	public UnitEditUnitData(SIM_MonsterUnit unit, UnitEditDataBaseScript dataBase)
	{
		m_Unit = unit;
		m_DataBase = dataBase;
	}

	public SIM_MonsterUnit GetSimMonsterUnit()
	{
		return m_Unit;
	}

	public int GetFieldId()
	{
		return m_Unit.field_id;
	}

	public int GetUnitIndex()
	{
		return m_Unit.deck_idx;
	}

	/// <summary>
	/// The commander that leads the unit; null when none does.
	/// </summary>
	public UnitEditCommonDefine.CardData GetCommanderCardData()
	{
		if (m_Unit.commander == null || m_Unit.commander.uniq_id <= 0)
		{
			return null;
		}
		SIM_Commander commander = m_DataBase.GetCommander(m_Unit.commander.uniq_id);
		return (commander != null) ? new UnitEditCommonDefine.CardData(new UnitEditCommanderData(commander, m_DataBase.GetSimMonsterUnit())) : null;
	}

	/// <summary>
	/// The monsters that stand on that position (0-5) of the unit.
	/// </summary>
	public UnitEditCommonDefine.CardData[] GetMonsterCardDataArray(int position)
	{
		List<UnitEditCommonDefine.CardData> list = new List<UnitEditCommonDefine.CardData>();
		if (m_Unit.monsters != null)
		{
			foreach (SIM_MonsterUnit.Monster slot in m_Unit.monsters)
			{
				if (slot == null || slot.uniq_id <= 0 || (slot.posmask & (1 << position)) == 0)
				{
					continue;
				}
				SIM_Monster monster = m_DataBase.GetMonsterData(new UnitEditCommonDefine.UnitEditUniqId(slot.uniq_id));
				if (monster != null)
				{
					list.Add(new UnitEditCommonDefine.CardData(new UnitEditMonsterData(monster, m_DataBase.GetSimMonsterUnit())));
				}
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// The unit's head count: that of its monsters.
	/// </summary>
	public int GetHeadcount()
	{
		int headcount = 0;
		if (m_Unit.monsters != null)
		{
			foreach (SIM_MonsterUnit.Monster slot in m_Unit.monsters)
			{
				SIM_Monster monster = (slot != null && slot.uniq_id > 0) ? m_DataBase.GetMonsterData(new UnitEditCommonDefine.UnitEditUniqId(slot.uniq_id)) : null;
				if (monster != null && monster.uniqData != null)
				{
					headcount += monster.uniqData.hc;
				}
			}
		}
		return headcount;
	}
}
