/*
 * Script data that picks one of two start captions by type.
 */
namespace AnimLog.Script
{
	/** 開始時のキャプション表示 */
	public class Caption : BaseAction
	{
		public enum Type
		{
			BATTLE_START,
			START_UP,
		}

		public Type	m_Type;
	}
}
