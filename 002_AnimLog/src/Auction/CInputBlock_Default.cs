/*
 * Adapts the input-block interface to the UIManager singleton and does nothing when it is absent.
 * UnlockForce and RestoreLock let a caller drop every nested lock and later reapply the same
 * count.
 */
namespace Auction
{
	public class CInputBlock_Default : IInputBlock
	{
		public override void Lock()
		{
			if (UIManager.instance == null)
			{
				return;
			}
			UIManager.instance.LockInput();
		}
		
		public override void Unlock()
		{
			if (UIManager.instance == null)
			{
				return;
			}
			UIManager.instance.UnlockInput();
		}
		
		public override int UnlockForce()
		{
			if (UIManager.instance == null)
			{
				return 0;
			}
			int ret = 0;
			// Calls UnlockInput until blockInput reads false and returns how many calls that took,
			// so RestoreLock can reapply exactly that many locks.
			while (UIManager.instance.blockInput)
			{
				UIManager.instance.UnlockInput();
				++ret;
			}
			return ret;
		}
		
		public override void RestoreLock(int count)
		{
			if (UIManager.instance == null)
			{
				return;
			}
			for (int i = 0; i < count; ++i)
			{
				UIManager.instance.LockInput();
			}
		}
	}
}
