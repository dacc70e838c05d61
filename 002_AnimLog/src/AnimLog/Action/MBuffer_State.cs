/*
 * Turns a buff event into a change to the group's status icons, then waits until the status
 * display stops acting. If the group or the data is missing, it ends at once.
 */
namespace AnimLog.Action
{
/// <summary>
/// 状態バフ：種類に応じて状態アイコンを付ける・発動させる・外す。
/// </summary>
public class MBuffer_State : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public BufferData m_Data;

	public MBuffer_State() {
	}

	public override void Start()
	{
		if(m_Group == null || m_Data == null) return;

		// ADD and ICON_ADD add the icon, IN triggers it, and DELETE, BREAK and ICON_DEL remove it.
		// Any other kind leaves the status as it is, but the action still waits on it.
		switch(m_Data.m_Kind) {
			case Report.BTL_BUF_ACT_KIND.ADD:
			case Report.BTL_BUF_ACT_KIND.ICON_ADD:
				m_Group.m_Status.Add(m_Components, m_Data.m_Type);
				break;
			case Report.BTL_BUF_ACT_KIND.IN:
				m_Group.m_Status.In(m_Components, m_Data.m_Type);
				break;
			case Report.BTL_BUF_ACT_KIND.DELETE:
			case Report.BTL_BUF_ACT_KIND.BREAK:
			case Report.BTL_BUF_ACT_KIND.ICON_DEL:
				m_Group.m_Status.Delete(m_Components, m_Data.m_Type);
				break;
		}
		ApplayPlaybackRate(m_Group);
	}

	public override void Update()
	{
		if(m_Group != null && m_Group.m_Status.isActing == false) {
			m_Group = null;
		}
	}

	public override bool Done()
	{
		return m_Group == null;
	}

	public override void Clear(){
		m_Group = null;
	}
}

} // end namespace AnimLog.Action
