/*
 * One row of the join-board thread list. Init stores the thread and two callbacks, then shows
 * subject, reply count, update time and last poster. A row tap passes the whole thread to the
 * first callback. An alliance icon tap passes only the thread ID to the second.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceJoinBBS_TopBBSItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_Title;
	public SpriteText		m_NumRes;
	public SpriteText		m_Days;
	public SystemText_Active2Script m_PlayerName;
	public SystemText_Active2Script m_AllianceName;

	public SIM_AllianceJoinBbs.Thread m_SimData;

	public delegate void dlgtTapped(SIM_AllianceJoinBbs.Thread thread);
	public dlgtTapped m_dlgtTapped;

	/// <summary>
	/// The top panel binds this to a handler that asks the sharing list of the tapped row's thread.
	/// </summary>
	public delegate void dlgtTappedIcon(int thread_id);
	public dlgtTappedIcon m_dlgtTappedIcon;

	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}



	public void Init(SIM_AllianceJoinBbs.Thread thread , dlgtTapped tapped ,dlgtTappedIcon tapped_icon)
	{
		m_SimData = thread;
		m_dlgtTapped = tapped;
		m_dlgtTappedIcon = tapped_icon;

		m_Title.Text = thread.subject;
		// The count is appended after a string-table entry and a space; for five replies the text
		// ends in " 5".
		m_NumRes.Text = MLTable.GetString((ushort)1835)+" "+thread.response_count.ToString();
		m_Days.Text = TransTimestamp(thread.update_tm);
		m_PlayerName.Text = thread.update_user_name;

		// The alliance name appears only when alliance_enable_flg is exactly 1; any other value
		// shows "-".
		if ( thread.alliance_enable_flg == 1 ) {
			m_AllianceName.Text = thread.alliance_name;
		} else {
			m_AllianceName.Text = "-";
		}
	}

	public void Tapped()
	{
		if(m_dlgtTapped!=null)
		m_dlgtTapped(m_SimData);
	}

	public void TappedAllianceIcon()
	{
		if ( m_dlgtTappedIcon != null ) {
			m_dlgtTappedIcon( m_SimData.thread_id );
		}
	}
}
