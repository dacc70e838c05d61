/*
 * Plays the WSklBk motion on the group that is passed in; Clear does nothing.
 */
using UnityEngine;

namespace AnimLog.Action
{
public class WSklBk : BaseMotionAction
{
	public WSklBk() {
	}

	public override void ActMotion(AnimLogGroupMonsterScript Group)
	{
		Group.Act_WSklBk();
	}

	public override void Clear(){
	}
}

} // end namespace AnimLog.Action
