/*
 * Creates, removes or triggers traps through the stage's trap list, which runs the animation
 * itself. Each action makes one call in Start. It reports done once the list's shared isActing
 * flag drops, so a trap that is still animating keeps the action waiting.
 */
namespace AnimLog.Action
{
//罠生成アクション
public class TrapSet : BaseAction
{
	public int m_Id;
	public int m_Place;
	public int m_Type;

	public TrapSet() {
	}

	public override void Start()
	{
		base.Start();

		m_Components.m_Stage.m_Traps.Add(m_Components, m_Id, m_Place, m_Type);
	}

	public override bool Done()
	{
		return !m_Components.m_Stage.m_Traps.isActing;
	}

	public override void Clear(){
	}
}

//罠破棄アクション
public class TrapDelete : BaseAction
{
	public int m_Id;

	public TrapDelete() {
	}

	public override void Start()
	{
		base.Start();

		m_Components.m_Stage.m_Traps.Delete(m_Components, m_Id);
	}

	public override bool Done()
	{
		return !m_Components.m_Stage.m_Traps.isActing;
	}

	public override void Clear(){
	}
}

//罠作動アクション
public class TrapExec : BaseAction
{
	public int m_Id;

	public TrapExec() {
	}

	public override void Start()
	{
		base.Start();

		m_Components.m_Stage.m_Traps.Exec(m_Components, m_Id);
	}

	public override bool Done()
	{
		return !m_Components.m_Stage.m_Traps.isActing;
	}

	public override void Clear(){
	}
}

} // end namespace AnimLog.Action
