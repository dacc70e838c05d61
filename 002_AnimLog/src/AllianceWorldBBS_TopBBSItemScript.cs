/*
 * One row of the world-board thread list. Init stores the thread and the tap callback, then shows
 * subject, reply count after a string-table entry, update time and last poster. Tapped hands the
 * stored thread to the callback when one is set.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceWorldBBS_TopBBSItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_Title;
	public SpriteText		m_NumRes;
	public SpriteText		m_Days;
	public SystemText_Active2Script m_PlayerName;

	public SIM_AllianceWorldBbs.Thread m_SimData;

	public delegate void dlgtTapped(SIM_AllianceWorldBbs.Thread thread);
	public dlgtTapped m_dlgtTapped;

	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}



	public void Init(SIM_AllianceWorldBbs.Thread thread , dlgtTapped tapped)
	{
		m_SimData = thread;
		m_dlgtTapped = tapped;

		m_Title.Text = thread.subject;
		m_NumRes.Text = MLTable.GetString((ushort)1835)+" "+thread.response_count.ToString();
		m_Days.Text = TransTimestamp(thread.update_tm);
		m_PlayerName.Text = thread.update_user_name;
	}
	
	public void Tapped()
	{
		if(m_dlgtTapped!=null)
		m_dlgtTapped(m_SimData);
	}

}
