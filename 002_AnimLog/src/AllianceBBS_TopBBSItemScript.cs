/*
 * Fills one thread row with the subject, a labelled response count, the last update time and the
 * last updater's name, all taken from a Thread record in Init. A tap passes the stored record to
 * the owner's delegate, and does nothing while that delegate is null.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_TopBBSItemScript : MonoBehaviour
{
	public delegate void dlgtTapped( SIM_AllianceBbs.Thread thread );

	public SystemText_Active2Script m_Title;
	public SpriteText m_NumRes;
	public SpriteText m_Days;
	public SystemText_Active2Script m_PlayerName;

	public SIM_AllianceBbs.Thread m_SimData;
	public dlgtTapped m_dlgtTapped;

	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}

	public void Init(SIM_AllianceBbs.Thread thread, dlgtTapped tapped)
	{
		m_SimData = thread;
		m_dlgtTapped = tapped;

		m_Title.Text = thread.subject;
		m_NumRes.Text = MLTable.GetString(1835) + " " + thread.response_count.ToString();
		// The update timestamp is formatted in BundleInfo's MEDIUM date style.
		m_Days.Text = TransTimestamp(thread.update_tm);
		m_PlayerName.Text = thread.update_user_name;

	}

	public void Tapped()
	{
		if( m_dlgtTapped != null )
		{
			m_dlgtTapped( m_SimData );
		}
	}
}
