/*
 * Shows one partner alliance row. SetInitData stores the record and a hide-date flag, and Start
 * writes the texts later, so the data must be set before the object's first frame. With no record
 * set, Start leaves the texts unchanged.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBSSharingListItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_AllianceName;
	public SpriteText m_CreateTime;

	protected SIM_AllianceJoinBbs_BbsJoinList.Join_List m_Join_List;

	bool m_is_hide_date;

	private int SpeciesIndex(int race)
	{
		return race;
	}

	public void SetInitData(SIM_AllianceJoinBbs_BbsJoinList.Join_List join_list, bool is_hide_date = false)
	{
		m_Join_List = join_list;
		m_is_hide_date = is_hide_date;
	}

	// Use this for initialization
	void Start()
	{
		if (m_Join_List == null)
		{
			return;
		}

		m_AllianceName.Text = m_Join_List.alliance_name;
		// When the date is hidden, a fixed padded dash takes its place.
		m_CreateTime.Text = (m_is_hide_date) ?
			"                  -" : BundleInfo.GetSystemDateTime0(m_Join_List.create_tm, BundleInfo.DateStyle.MEDIUM);
	}
}
