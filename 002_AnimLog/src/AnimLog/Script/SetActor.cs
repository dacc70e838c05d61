/*
 * Script data holding the actor name to show; it is empty by default.
 */
namespace AnimLog.Script
{
	/** 行動キャラクターの名前表示 */
	public class SetActor : BaseAction
	{
		public string	m_ActorName = string.Empty;
	}
}
