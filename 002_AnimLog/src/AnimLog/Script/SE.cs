/*
 * Script data naming which of two sound effects to play.
 */
namespace AnimLog.Script
{
	/** 効果音の再生 */
	public class SE : BaseAction
	{
		public enum ID
		{
			RECOVER,
			STUN,
		}

		public ID	m_ID;
	}
}
