using UnityEngine;
using System.Collections;

/// <summary>
/// What happens when the player lacks CP: Begin shows the CP lacking window and, if the player
/// chooses to buy, the CP purchase window. The result is CANCEL when the player backs out, FAILED
/// when the store answered unpaid and DONE when it answered paid; the CP stays what Begin was
/// given (the server grants what was bought). GetResult is NONE while the flow runs; the Done
/// delegate, when given, is called once at the end.
/// </summary>
[AddComponentMenu("")]
public class CPPurchaseFlowScript : MonoBehaviour
{
	public enum RESULT
	{
		NONE,
		// CP was bought; the new amount is in GetCP.
		DONE,
		// The player backed out.
		CANCEL,
		// The purchase did not go through.
		FAILED,
	}

	public delegate void Done(RESULT result, int cp);

	// Where the flow's windows are placed.
	public Vector3		m_WindowPos = Vector3.zero;

	protected RESULT	m_Result = RESULT.NONE;
	protected int		m_CP = 0;
	protected bool		m_Running = false;

	public RESULT GetResult()
	{
		return m_Result;
	}

	public int GetCP()
	{
		return m_CP;
	}

	/// <summary>
	/// Starts the flow for a player holding cp; ignored while a flow is running.
	/// </summary>
	public void Begin(int cp, Done done)
	{
		if (m_Running)
		{
			return;
		}
		m_Running = true;
		m_CP = cp;
		m_Result = RESULT.NONE;
		StartCoroutine(CoFlow(done));
	}

	private GameObject CreateWindow(string path)
	{
		GameObject obj = Instantiate(ResourceManager.Load(path)) as GameObject;
		if (obj == null)
		{
			return null;
		}
		SceneManager.AppendSceneRoot(obj);
		obj.transform.position = m_WindowPos;
		return obj;
	}

	private IEnumerator CoFlow(Done done)
	{
		RESULT result = RESULT.CANCEL;

		// CPが足りない案内
		bool buy = false;
		bool answered = false;
		GameObject lackingObj = CreateWindow("SIM/CPPurchase/Prefabs/CPLackingWindow");
		if (lackingObj != null)
		{
			CPLackingWindowScript lacking = lackingObj.GetComponentInChildren<CPLackingWindowScript>();
			if (lacking != null)
			{
				lacking.Init(m_CP);
			}
			ShopGenericWindowScript window = lackingObj.GetComponent<ShopGenericWindowScript>();
			// A window without its buttons cannot be answered, which counts as backing out.
			if (window != null)
			{
				window.DlgtOnOK		= delegate() { buy = true; answered = true; };
				window.DlgtOnCancel	= delegate() { answered = true; };
				window.DlgtOnClose	= delegate() { answered = true; };
				while (!answered && window != null)
				{
					yield return null;
				}
			}
			if (lackingObj != null)
			{
				Destroy(lackingObj);
			}
		}

		// CP購入
		if (buy)
		{
			GameObject purchaseObj = CreateWindow("SIM/CPPurchase/Prefabs/CPPurchaseWindow");
			if (purchaseObj != null)
			{
				CPPurchaseWindowScript purchase = purchaseObj.GetComponent<CPPurchaseWindowScript>();
				if (purchase != null)
				{
					Shop.ResourceHolder resource = new Shop.ResourceHolder();
					resource.SetCP(m_CP);
					purchase.SetInitData(m_CP, resource);
					while (purchase != null && purchase.Status == CPPurchaseWindowScript.STATUS.NONE)
					{
						yield return null;
					}
					if (purchase != null && purchase.Status == CPPurchaseWindowScript.STATUS.FAILED)
					{
						result = RESULT.FAILED;
					}
					else if (purchase != null && purchase.Status == CPPurchaseWindowScript.STATUS.PAID)
					{
						result = RESULT.DONE;
					}
				}
				Destroy(purchaseObj);
			}
		}

		m_Result = result;
		m_Running = false;
		if (done != null)
		{
			done(m_Result, m_CP);
		}
	}
}
