using UnityEngine;

/// <summary>
/// Detail window of one sortie or return task from the time panel: it finds the task by its
/// batch id in the town's task lists.
/// </summary>
public class UnitTaskDetail : MonoBehaviour
{
	/// <summary>
	/// type value of a sortie task; 1 is a return.
	/// </summary>
	public const int TYPE_SORTIE = 0;

	private int					m_FieldId;
	private int					m_UnitIndex;
	private int					m_Type;
	private long				m_BatchId;
	private SIM_CityTaskSortie	m_Sortie;
	private SIM_CityTaskReturn	m_Return;

	public int FieldId { get { return m_FieldId; } }
	public int UnitIndex { get { return m_UnitIndex; } }
	public int Type { get { return m_Type; } }
	public SIM_CityTaskReturn Return { get { return m_Return; } }

	public void LoadUnitTaskDetail(int field_id, int unit_index, int type, long batch_id)
	{
		m_FieldId = field_id;
		m_UnitIndex = unit_index;
		m_Type = type;
		m_BatchId = batch_id;
		m_Sortie = null;
		m_Return = null;
		if (type == TYPE_SORTIE)
		{
			if (UIInfoTimeMonster.m_TaskSortie != null)
			{
				m_Sortie = System.Array.Find(UIInfoTimeMonster.m_TaskSortie, t => t.id == batch_id);
			}
		}
		else if (UIInfoTimeMonster.m_TaskReturn != null)
		{
			m_Return = System.Array.Find(UIInfoTimeMonster.m_TaskReturn, t => t.id == batch_id);
		}
	}

	public void PushClose()
	{
		Destroy(gameObject);
	}
}
