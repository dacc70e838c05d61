/*
 * Wraps one simulated commander together with the list of monster units, and answers questions
 * about the unit this commander leads. A unit matches when its commander's uniq_id equals the
 * commander's u_id. If no unit matches, GetUnitIndex returns -1 and GetFieldId returns 0.
 */
using CommanderDisplayState = UnitFormationEditor.CommanderDisplayState;

using System.Collections.Generic;
using UnityEngine;

public class UnitEditCommanderData
{
	private SIM_Commander m_Commander;

	private List<SIM_MonsterUnit> m_UnitList;

	public bool m_CoercionStateWait; // trueだったら、Waitになる
	
	public UnitEditCommanderData(SIM_Commander commander, List<SIM_MonsterUnit> unitList)
	{
		m_Commander = commander;
		m_UnitList = unitList;
	}

	public SIM_MonsterUnit GetUnit()
	{
		return m_UnitList.Find(u => u.commander != null && u.commander.uniq_id == m_Commander.uniqData.u_id);
	}

	public SIM_Commander GetSimCommander()
	{
		return m_Commander;
	}

	public long GetUniqId()
	{
		return m_Commander.uniqData.u_id;
	}

	public int[] GetLayouts()
	{
		return m_Commander.layouts;
	}

	public UnitEditCommonDefine.CommanderState GetState()
	{
		// The flag takes precedence over the state stored in the commander's uniqData.
		if (m_CoercionStateWait)
		{
			return UnitEditCommonDefine.CommanderState.Wait;
		}

		return (UnitEditCommonDefine.CommanderState)m_Commander.uniqData.state;
	}

	public int GetCardIndex()
	{
		return m_Commander.c_id;
	}

	public int GetUnitIndex()
	{
		var unit = GetUnit();
		if (unit != null)
		{
			return unit.deck_idx;
		}
		return -1;
	}

	public int GetFieldId()
	{
		var unit = GetUnit();
		if (unit != null)
		{
			return unit.field_id;
		}
		return 0;
	}
}
