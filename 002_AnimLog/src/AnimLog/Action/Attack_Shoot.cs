namespace AnimLog.Action
{
/// <summary>
/// 射撃モーション（m_Type は攻撃タイプ）。
/// </summary>
public class Attack_Shoot : BaseMotionAction
{
	public int m_Type;

	public Attack_Shoot() {
	}

	public override void ActMotion(AnimLogGroupMonsterScript Group)
	{
		Group.Act_AttackShoot(m_Type);
	}
}

} // end namespace AnimLog.Action
