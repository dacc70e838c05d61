namespace AnimLog.Action
{
/// <summary>
/// 陣のモーションをひとつ再生し、終わったら待機に戻す演出の基底。
/// </summary>
public abstract class BaseMotionAction : BaseAction
{
	public AnimLogGroupMonsterScript m_Group;

	/** 再生するモーション */
	public abstract void ActMotion(AnimLogGroupMonsterScript Group);

	public override void Start()
	{
		// With no group nothing plays and Done is true at once.
		if(m_Group == null) return;

		ActMotion(m_Group);
		ApplayPlaybackRate(m_Group);
	}

	public override void Update()
	{
		if(m_Group == null) return;

		// The group returns to idle once the motion ends.
		if(m_Group.isActing == false) {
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
