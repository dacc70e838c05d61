/*
 * Plays the fail motion on the group that is passed in.
 */
namespace AnimLog.Action
{
public class Fail : BaseMotionAction
{
	public Fail() {
	}

	public override void ActMotion(AnimLogGroupMonsterScript Group)
	{
		Group.Act_Fail();
	}
}

} // end namespace AnimLog.Action
