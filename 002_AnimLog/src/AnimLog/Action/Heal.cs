/*
 * Adds m_Recover to the group's count, shows the recovery number and plays the recover sound. The
 * action ends, and the group goes back to idle, when the group stops acting. Without a group, none
 * of this happens.
 */
namespace AnimLog.Action
{
/// <summary>
/// 回復：兵数を増やし、回復値を表示する。
/// </summary>
public class Heal : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public int m_Recover;

	public Heal() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_Heal(m_Recover);
		m_Group.Add_HealReaction(m_Components, m_Recover);
		ApplayPlaybackRate(m_Group);
		// Setup gives each sound slot left empty a silent source, so this call needs no null check
		// once Setup has run.
		m_Components.m_Properties.Sounds.m_SE_Recover.Play();
	}

	public override void Update()
	{
		if(m_Group != null && m_Group.isActing == false) {
			m_Group.Act_Idle();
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
