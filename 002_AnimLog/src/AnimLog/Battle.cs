/*
 * A static holder whose only member is the buff change kind enum.
 */
namespace AnimLog
{
	public static class Battle
	{
		/** バフの変化の種類（0..8） */
		public enum BufferKind
		{
			NONE,
			UP,
			DOWN,
			SET,
			ALTER,
			PLURAL,
			RESTORE,
			REVIVE,
			MAX,
		}
	}
}
