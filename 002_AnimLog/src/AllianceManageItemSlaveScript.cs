/*
 * Shows one slave entry's index, alliance name, level, member count, location and national flag.
 * Init stores two callbacks. The jump and destroy taps each pass the same stored entry to their
 * own callback and skip a null one.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemSlaveScript : MonoBehaviour
{
	protected Callback					m_CallbackJump;
	protected Callback					m_CallbackDispose;
	protected SIM_AllianceManageSlave.Slave	m_SimData;
	
	public SpriteText			m_TextNo;
	public SystemText_Active2Script			m_TextAllianceName;
	public SpriteText			m_TextLevel;
	public SpriteText			m_TextNumMember;
	public SpriteText			m_TextLocation;
	public NationalFlag			m_NationalFlag;
	
	public delegate void
	Callback(SIM_AllianceManageSlave.Slave data);
	
	public void
	Init(SIM_AllianceManageSlave.Slave data, Callback callbackJump, Callback callbackDispose)
	{
		m_CallbackJump			= callbackJump;
		m_CallbackDispose		= callbackDispose;
		m_SimData				= data;
		
		m_TextNo.Text			= data.idx.ToString();
		m_TextAllianceName.Text	= data.name;
		m_TextLevel.Text		= data.level.ToString();
		m_TextNumMember.Text	= data.member_num.ToString();
		m_TextLocation.Text		= string.Format("({0},{1})", data.lx, data.ly);
		m_NationalFlag.Initialize(data.nation, false);
	}
	
	// Called from inspector
	private void
	TapJump()
	{
		if (m_CallbackJump != null) {
			m_CallbackJump(m_SimData);
		}
	}

	// Called from inspector
	private void
	TapDestroy()
	{
		// The destroy tap only calls the dispose callback; the row itself removes nothing.
		if (m_CallbackDispose != null) {
			m_CallbackDispose(m_SimData);
		}
	}
}
