namespace Auction
{
	/// <summary>
	/// Blocks input while AuctionNetAccessScript waits for the server. Locks nest: UnlockForce
	/// undoes all of them and returns how many, and RestoreLock puts that many back.
	/// </summary>
	public abstract class IInputBlock
	{
		public abstract void Lock();

		public abstract void Unlock();

		public abstract int UnlockForce();

		public abstract void RestoreLock(int count);
	}
}
