/*
 * Adds the buff to the group's parameter display in slot m_Index and applies the current playback
 * rate to the whole display. The action waits until the display as a whole stops acting, not just
 * this entry. If the group or the data is missing, it ends at once.
 */
namespace AnimLog.Action
{
/// <summary>
/// パラメーターバフ：上下のエフェクトを出す。同じ待ちの間のバフは m_Index 順にずらして出る。
/// </summary>
public class MBuffer_Param : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public BufferData m_Data;
	public int m_Index;

	public MBuffer_Param() {
	}

	public override void Start()
	{
		if(m_Group == null || m_Data == null) return;

		m_Group.m_Params.Add(m_Index, m_Components, m_Data);
		m_Group.m_Params.ApplyPlaybackRate(m_PlaybackRate);
	}

	public override void Update()
	{
		// Because isActing is checked on the shared m_Params, this can also wait on other buffs
		// that are still showing for the same group.
		if(m_Group != null && m_Group.m_Params.isActing == false) {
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
