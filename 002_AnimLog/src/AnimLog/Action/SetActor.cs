/*
 * Puts m_ActorName into the actor text; if the scene has no such text, nothing changes.
 */
namespace AnimLog.Action
{
/// <summary>
/// 行動中のキャラクター名を表示する。すぐに終わる。
/// </summary>
public class SetActor : BaseAction
{
	public string m_ActorName;

	public SetActor() {
	}

	public override void Start()
	{
		if(m_Components.m_TextActor == null) return;

		m_Components.m_TextActor.Text = m_ActorName;
	}
}

} // end namespace AnimLog.Action
