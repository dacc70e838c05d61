/*
 * Fills one row of the join-management list from a Join_List record and forwards taps on the row,
 * on the alliance name or on the terminate control to delegates supplied by the owning panel. Init
 * must run before any tap, because it stores the record, the three callbacks and the caller's own
 * alliance id. Each tap method does nothing while its delegate is null.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSJoinManage_TopBBSItemScript : MonoBehaviour
{
	public delegate void dlgtTapped( SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem );
	public delegate void dlgtTapped_alliance( int alliance_id );
	public delegate void dlgtTapped_terminate( int alliance_id, int join_alliance_id, string join_alliance_name );

	public SpriteText m_Index;
	public SpriteText m_Level;
	public SystemText_Active2Script m_AllianceName;
	public SpriteText m_Location;
	public SpriteText m_MemberNum;

	private int m_AllianceID;
	private int m_AllianceID_self;
	private int m_FieldId = 0;

	public SIM_AllianceJoinBbs_BbsJoinManage.Join_List m_SimData;
	public dlgtTapped m_dlgtTapped;
	public dlgtTapped_alliance m_dlgtTapped_alliance;
	public dlgtTapped_terminate m_dlgtTapped_terminate;

	private string TransTimestamp(long time)
	{
		return BundleInfo.GetSystemDateTime0(time, BundleInfo.DateStyle.MEDIUM);
	}

	public void Init(SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem, dlgtTapped tapped, dlgtTapped_alliance tapped_alliance, dlgtTapped_terminate tapped_terminate, int alliance_id_self)
	{
		m_SimData = listitem;
		m_dlgtTapped = tapped;
		m_dlgtTapped_alliance = tapped_alliance;
		m_dlgtTapped_terminate = tapped_terminate;
		m_AllianceID_self = alliance_id_self;

		// The index is shown after a fixed prefix, so idx 3 reads "NO. 3".
		m_Index.Text = "NO. " + listitem.idx.ToString();
		m_AllianceID = listitem.alliance_id;
		m_Level.Text = MLTable.GetString(1830) + " " + listitem.level.ToString();
		m_AllianceName.Text = listitem.name;
		m_FieldId = listitem.field_id;
		// Coordinates are shown as a pair, so lx 12 and ly 40 read "(12,40)".
		m_Location.Text = "(" + listitem.lx.ToString() + "," + listitem.ly.ToString() + ")";
		m_MemberNum.Text = MLTable.GetString(1831) + " " + listitem.member_num.ToString();
	}

	public void Tapped()
	{
		if (m_dlgtTapped != null)
		{
			m_dlgtTapped(m_SimData);
		}
	}

	public void TapAlliance()
	{
		if (m_dlgtTapped_alliance != null)
		{
			m_dlgtTapped_alliance(m_AllianceID);
		}
	}

	public void TapTerminate()
	{
		// Terminate fires only when the row holds a non-negative partner id. The name passed on is
		// the displayed text, which Init set from listitem.name.
		if (m_dlgtTapped_terminate != null && m_AllianceID > -1)
		{
			m_dlgtTapped_terminate(m_AllianceID_self, m_AllianceID, m_AllianceName.Text);
		}
	}
}
