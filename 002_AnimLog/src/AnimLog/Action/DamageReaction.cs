namespace AnimLog.Action
{
/// <summary>
/// ダメージ値の表示と兵数（HC）の反映。倒れた兵はここで死亡モーションに入る。
/// </summary>
public class DamageReaction : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public int m_Damage;
	/** ダメージ後の兵数 */
	public int m_HC;

	public DamageReaction() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_DamageReaction(m_Damage, m_HC);
		m_Group.Add_DamageReaction(m_Components, m_Damage, m_HC);
		ApplayPlaybackRate(m_Group);
	}

	public override void Update()
	{
		// Ends when the number and the falling followers are done.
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
