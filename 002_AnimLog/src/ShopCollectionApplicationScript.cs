/*
 * Starts the collection scene on a black screen. The collection data comes from a shared prefetch
 * when one has started, or otherwise from a request through m_NetAccess. If the request reports an
 * error, the scene goes back to the shop. Otherwise the card view is initialized and the screen
 * fades in with input locked.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class ShopCollectionApplicationScript : MonoBehaviour
{
	
	public UIManager			m_UIManager;
	protected GameObject		m_OuterUI;

	public ShopNetAccessScript	m_NetAccess = null;
	public ShopCollectionCardAppScript m_CardApp = null;
	
	//	サーバー通信用.
	protected Shop.CNetPackCollectionRequest		m_NetCollectionRequest = new Shop.CNetPackCollectionRequest();

	/*===========================================================================*/
	/*!
	 *  \brief   Wait Prefetch
	 *  \param   none
	 *  \retval  none
	 */
	private IEnumerator WaitPrefetch()
	{
		// Polls each frame until the prefetch is no longer BUSY. It then adopts the prefetched
		// request in place of its own and resets the shared prefetch state.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		m_NetCollectionRequest = CShopCollectionPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	/*===========================================================================*/
	/*!
	 *  \brief   開始
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private IEnumerator CoStart()
	{
		FadeManager.SetBlack();

		// Any mode other than NONE means a prefetch was started for this scene.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else if (m_NetAccess)
		{
			// サーバ通信開始.
			yield return StartCoroutine(m_NetAccess.Access(m_NetCollectionRequest));
		}

		if (m_NetCollectionRequest.IsError())
		{
			// Starts the fade back to the shop and ends this coroutine before the card view is set
			// up.
			TapShop();
			yield break;
		}
		
		if (m_UIManager)
		{
			m_UIManager.LockInput();
		}

		m_CardApp.Init(m_NetCollectionRequest.ResponseData.data);

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if (m_UIManager)
		{
			m_UIManager.UnlockInput();
		}
	}


	private void Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		StartCoroutine(CoStart());
	}

	/*===========================================================================*/
	/*!
	 *  \brief   メニューを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void TapMenu()
	{
		//	無意味に生成されないように
		if (m_OuterUI != null)
		{
			return;
		}

		UICommon common = this.GetComponent<UICommon>();
		if (common)
		{
			// Calls the same handler as the shop scene's TapMenu, but by message name.
			common.SendMessage("PushOtherButton");
		}

		GenericWindow outerWindow = FindObjectOfType(typeof(GenericWindow)) as GenericWindow;
		m_OuterUI = outerWindow ? outerWindow.gameObject : null;
		if (m_OuterUI == null)
		{
			return;
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   シーンを切り替える前に、フェードアウトする
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private IEnumerator WaitFadeOut(string next_scene)
	{
		// 遷移先シーンをプリフェッチしておく
		CNetworkPrefetch.instance.Prefetch(next_scene);
		// UIと入力をロックする
		if (m_UIManager)
		{
			m_UIManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel(next_scene);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ショップに飛ぶ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void TapShop()
	{
		StartCoroutine(WaitFadeOut("Shop"));
	}
}
