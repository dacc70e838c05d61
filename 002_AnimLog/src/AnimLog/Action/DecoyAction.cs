/*
 * Adds or removes a decoy on the stage, like the alter actions but with the count m_Num passed to
 * the stage. DecoySet waits for the new decoy's motion to end before setting it idle. DecoyDel
 * plays the death motion and calls DelDecoy at m_Pos only after it finishes, so the slot lasts
 * through the animation.
 */
using UnityEngine;

namespace AnimLog.Action
{
public class DecoySet : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public  StagePosition m_Pos;
	public  int m_Num;

	protected AnimLogGroupMonsterScript m_Decoy;

	public DecoySet() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		m_Decoy = m_Components.m_Stage.AddDecoy(m_Group, m_Pos, m_Num);
	}

	public override void Update()
	{
		if(m_Decoy == null) return;

		if(m_Decoy.isActing == false) {
			m_Decoy.Act_Idle();
			m_Decoy = null;
		}
	}

	public override bool Done()
	{
		return m_Decoy == null;
	}

	public override void Clear(){
		m_Decoy = null;
	}
}

public class DecoyDel : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;
	public  StagePosition m_Pos;

	public DecoyDel() {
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
			m_Components.m_Stage.DelDecoy(m_Pos);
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
