/*
 * Spawns or removes an alter on the stage and lets the action wait for its animation. AlterSet
 * adds one for m_Group at m_Pos and waits until it stops acting. AlterDel plays the group's death
 * and frees the stage slot only after that motion ends.
 */
using UnityEngine;

namespace AnimLog.Action
{
public class AlterSet : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public  StagePosition m_Pos;

	protected AnimLogGroupMonsterScript m_Alter;

	public AlterSet() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Alter = m_Components.m_Stage.AddAlter(m_Group, m_Pos);
	}

	public override void Update()
	{
		if(m_Alter == null) return;

		// Idle starts only once the appearing motion ends, and clearing the reference makes Done
		// true.
		if(m_Alter.isActing == false) {
			m_Alter.Act_Idle();
			m_Alter = null;
		}
	}

	public override bool Done()
	{
		return m_Alter == null;
	}

	public override void Clear(){
		m_Alter = null;
	}
}

public class AlterDel : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public  StagePosition m_Pos;

	public AlterDel() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Group.Act_Die();
	}

	public override void Update()
	{
		if(m_Group == null) return;

		if(m_Group.isActing == false) {
			m_Components.m_Stage.DelAlter(m_Pos);
			m_Group = null;
		}
	}

	public override bool Done()
	{
		return m_Group == null;
	}

	public override void Clear(){
	}
}

} // end namespace AnimLog.Action
