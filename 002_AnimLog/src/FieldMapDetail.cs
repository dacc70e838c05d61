using UnityEngine;

/// <summary>
/// Root of the "FieldMapDetail" scene (the detail of one field of the map): from it the player
/// goes to the town of that field or back to the map.
/// </summary>
public class FieldMapDetail : MonoBehaviour
{
	private int		m_FieldId;
	private bool	m_IsChanging;

	public int FieldId { get { return m_FieldId; } }

	void Awake()
	{
		int jump = AppGlobal.fieldMapDetailJumpID;
		m_FieldId = (jump != 0) ? jump : AppGlobal.fieldID;
	}

	/// <summary>
	/// Goes to the town of this field.
	/// </summary>
	public void GotoCity()
	{
		if (m_IsChanging) { return; }
		m_IsChanging = true;
		AppGlobal.fieldID = m_FieldId;
		SceneTransitionScript.LoadLevel("City");
	}

	/// <summary>
	/// Goes back to the map, centred on this field.
	/// </summary>
	public void ReturnMap()
	{
		if (m_IsChanging) { return; }
		m_IsChanging = true;
		AppGlobal.fieldJumpID = m_FieldId;
		SceneTransitionScript.LoadLevel("Map");
	}
}
