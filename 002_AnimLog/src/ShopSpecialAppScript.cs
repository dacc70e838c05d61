using UnityEngine;

/// <summary>
/// The special page of the shop. InitialStart sets the page up; Mode reaches EM_NORMAL when it is
/// ready, which ShopApplicationScript waits for before showing it. The page shows the player's CP
/// and follows its changes.
/// </summary>
[AddComponentMenu("")]
public class ShopSpecialAppScript : MonoBehaviour
{
	public ShopApplicationScript	ShopAppScript;

	public SpriteText				m_TextCP;

	// The same steps as the pack page (ShopPackAppScript.EXEC_MODE).
	public enum EXEC_MODE : byte
	{
		EM_INITIAL_INIT = 0,
		EM_INIT,
		EM_NORMAL,
		EM_ERROR,
		EM_MAX,
	}

	private EXEC_MODE		m_Mode = EXEC_MODE.EM_NORMAL;
	public  EXEC_MODE Mode
	{
		get { return m_Mode; }
		set { m_Mode = value; }
	}

	private bool	m_Registered = false;

	// 初回起動
	public void InitialStart()
	{
		m_Mode = EXEC_MODE.EM_INITIAL_INIT;
		if (ShopAppScript != null && !m_Registered)
		{
			ShopAppScript.m_Resource.m_Delegates.Add(OnResourceChanged);
			m_Registered = true;
		}
		if (ShopAppScript != null)
		{
			OnResourceChanged(ShopAppScript.m_Resource.Resource);
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	private void OnDestroy()
	{
		if (m_Registered && ShopAppScript != null)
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
}
