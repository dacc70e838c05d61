using UnityEngine;

/// <summary>
/// The CP purchase window: shows the CP the player holds and offers to buy more through the app
/// store. A purchase the store answers unpaid ends the window as FAILED, one it answers paid as
/// PAID; the CP and the resource holder stay as the server last gave them. Status stays NONE until
/// the window is closed or the store has answered; the owner polls it and removes the window.
/// </summary>
[AddComponentMenu("")]
public class CPPurchaseWindowScript : MonoBehaviour
{
	public enum STATUS
	{
		NONE,
		// Closed without buying.
		CLOSE,
		// A purchase was asked for and did not go through.
		FAILED,
		// The store answered that the purchase was paid.
		PAID,
	}

	public SpriteText			m_TextCP = null;

	protected int					m_CP = 0;
	protected Shop.ResourceHolder	m_Resource = null;

	protected STATUS	m_Status = STATUS.NONE;
	public STATUS		Status { get { return m_Status; } }

	private void Awake()
	{
		m_Status = STATUS.NONE;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}

	/// <summary>
	/// The CP held now, and the holder a completed purchase would update.
	/// </summary>
	public void SetInitData(int cp, Shop.ResourceHolder resource)
	{
		m_CP = cp;
		m_Resource = resource;
		if (m_TextCP != null)
		{
			m_TextCP.Text = m_CP.ToString();
		}
	}

	private void SetStatus(STATUS status)
	{
		// Only the first result counts.
		if (m_Status != STATUS.NONE)
		{
			return;
		}
		m_Status = status;
	}

	public void TapClose()
	{
		SetStatus(STATUS.CLOSE);
	}

	/// <summary>
	/// Asks the app store for CP; the window ends with its answer.
	/// </summary>
	public void TapPurchase()
	{
		IAPStore.Purchase("cp", delegate(bool paid)
		{
			if (!paid)
			{
				Debug.Log("CPPurchaseWindowScript: the store answered unpaid, nothing was bought");
			}
			SetStatus(paid ? STATUS.PAID : STATUS.FAILED);
		});
	}
}
