using UnityEngine;

/// <summary>
/// The CP purchase window: shows the CP the player holds and offers to buy more. There is no
/// store here, so a purchase never goes through: tapping it ends the window as FAILED, with the CP
/// and the resource holder unchanged. Status stays NONE until the window is closed or a purchase
/// has failed; the owner polls it and removes the window.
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
	/// Buying CP needs the store, which is not here: the purchase is refused and nothing is
	/// granted.
	/// </summary>
	public void TapPurchase()
	{
		Debug.Log("CPPurchaseWindowScript: no store is available, the purchase did not go through");
		SetStatus(STATUS.FAILED);
	}
}
