namespace Auction
{
	/// <summary>
	/// Blocks input with a clear full-screen button that swallows taps: the button's object is
	/// shown while at least one lock is held and hidden when the last is undone.
	/// </summary>
	public class CInputBlock_UIButton : IInputBlock
	{
		private UIButton m_Button;
		private int m_LockCount = 0;

		public CInputBlock_UIButton(UIButton button)
		{
			m_Button = button;
		}

		public override void Lock()
		{
			++m_LockCount;
			SetBlock(true);
		}

		/// <summary>
		/// Undoes one lock; an unlock with no lock held does nothing.
		/// </summary>
		public override void Unlock()
		{
			if (m_LockCount <= 0)
			{
				return;
			}
			--m_LockCount;
			if (m_LockCount == 0)
			{
				SetBlock(false);
			}
		}

		/// <summary>
		/// Undoes every nested lock and returns how many were undone, so RestoreLock can bring back
		/// the same depth later.
		/// </summary>
		public override int UnlockForce()
		{
			int ret = m_LockCount;
			m_LockCount = 0;
			SetBlock(false);
			return ret;
		}

		public override void RestoreLock(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				Lock();
			}
		}

		private void SetBlock(bool block)
		{
			if (m_Button == null)
			{
				return;
			}
			m_Button.gameObject.SetActive(block);
		}
	}
}
