/*
 * Holds one member's data, whose user_id the member-select flow reads back, and shows the member's
 * name.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemMemberScript : MonoBehaviour
{
	[HideInInspector] public SIM_AllianceMemberMenu.Member m_SIMData;
	
	public SpriteText	m_TextName;
	
	public void
	Init(SIM_AllianceMemberMenu.Member data)
	{
		m_SIMData = data;
		m_TextName.Text = data.name;
	}
}
