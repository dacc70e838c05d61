namespace AnimLog.Action
{
/// <summary>
/// 近接攻撃モーション。
/// </summary>
public class Attack_Blow : BaseMotionAction
{
	public Attack_Blow() {
	}

	public override void ActMotion(AnimLogGroupMonsterScript Group)
	{
		Group.Act_AttackBlow();
	}
}

} // end namespace AnimLog.Action
