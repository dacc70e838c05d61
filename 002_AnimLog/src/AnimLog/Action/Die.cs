/*
 * Plays the group's death motion and ends when the group stops acting. Update does not call
 * Act_Idle, so the group keeps its last pose. Without a group, the action ends at once.
 */
namespace AnimLog.Action
{
/// <summary>
/// 陣の死亡。倒れたまま残るので待機には戻さない。
/// </summary>
public class Die : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;

	public Die() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_Die();
		ApplayPlaybackRate(m_Group);
	}

	public override void Update()
	{
		if(m_Group != null && m_Group.isActing == false) {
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
