using UnityEngine;

/// <summary>
/// One column of the unit layout: which of the town's units it shows. Moving up or down goes to
/// the previous or next unit, past the one the other column shows (SkipIndex).
/// </summary>
public class UnitEditUnitDragCheckScript : MonoBehaviour
{
	private int m_UnitIndex = 0;
	private int m_SkipIndex = -1;
	private int m_UnitNum = 0;

	/// <summary>
	/// The unit shown now.
	/// </summary>
	public int UnitIndex
	{
		get { return m_UnitIndex; }
	}

	/// <summary>
	/// The unit the other column shows; moves go past it.
	/// </summary>
	public int SkipIndex
	{
		get { return m_SkipIndex; }
		set { m_SkipIndex = value; }
	}

	/// <summary>
	/// Takes the town's units (the column makes one object each, UnitEditUnits.InstantiateUnit)
	/// and goes to the first.
	/// </summary>
	public void Setup()
	{
		m_UnitNum = GameDef.TOWN_DECK_MAX;
		m_UnitIndex = 0;
		m_SkipIndex = -1;
	}

	/// <summary>
	/// Goes to the previous unit; false when there is none.
	/// </summary>
	public bool MoveUpRequest()
	{
		return move(-1);
	}

	/// <summary>
	/// Goes to the next unit; false when there is none.
	/// </summary>
	public bool MoveDownRequest()
	{
		return move(1);
	}

	private bool move(int step)
	{
		int index = m_UnitIndex + step;
		if (index == m_SkipIndex)
		{
			index += step;
		}
		if (index < 0 || index >= m_UnitNum)
		{
			return false;
		}
		m_UnitIndex = index;
		return true;
	}
}
