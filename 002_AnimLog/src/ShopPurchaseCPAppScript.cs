using UnityEngine;
using System.Collections;

/// <summary>
/// The CP purchase page of the shop: shows the player's CP and opens the CP purchase window.
/// There is no store here, so the window never completes a purchase and the CP shown stays as
/// the server reports it.
/// </summary>
[AddComponentMenu("")]
public class ShopPurchaseCPAppScript : MonoBehaviour
{
	public ShopApplicationScript	ShopAppScript;

	public SpriteText				m_TextCP;

	private bool	m_Purchasing = false;

	private void Start()
	{
		if (ShopAppScript != null)
		{
			ShopAppScript.m_Resource.m_Delegates.Add(OnResourceChanged);
			OnResourceChanged(ShopAppScript.m_Resource.Resource);
		}
	}

	private void OnDestroy()
	{
		if (ShopAppScript != null)
		{
			ShopAppScript.m_Resource.m_Delegates.Remove(OnResourceChanged);
		}
	}

	private void OnResourceChanged(SIM_ResourceData resource)
	{
		if (m_TextCP != null && resource != null)
		{
			m_TextCP.Text = resource.cp.ToString();
		}
	}

	private void TapPurchase()
	{
		if (m_Purchasing || ShopAppScript == null)
		{
			return;
		}
		StartCoroutine(CoPurchase());
	}

	private IEnumerator CoPurchase()
	{
		m_Purchasing = true;
		CPPurchaseWindowScript window = ShopAppScript.CallCPPurchaseWindow();
		if (window != null)
		{
			while (window != null && window.Status == CPPurchaseWindowScript.STATUS.NONE)
			{
				yield return null;
			}
			if (window != null)
			{
				Destroy(window.gameObject);
			}
		}
		m_Purchasing = false;
	}
}
