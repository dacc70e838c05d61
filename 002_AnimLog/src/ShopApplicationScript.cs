/*
 * Runs the shop scene and its windows. On start it plays the scene music and hides the two offer
 * buttons when the offer handler says not to show them. Depending on a global jump flag, it then
 * prepares either the special sub-screen or the pack sub-screen. It waits for that screen and the
 * front screen to be ready, then fades in from black with input locked. Most public methods load a
 * window prefab, attach it to the scene root and fill in its text or data, and many of them keep
 * it in m_OuterUI, the one slot that CloseWindow destroys. Lineup and history windows are built
 * only after a server request, through callbacks passed to m_NetAccess. Scene changes go through
 * WaitFadeOut.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ShopApplicationScript : MonoBehaviour
{
	//-------------------------------------------------
	//	pubulic メンバ変数.
	//-------------------------------------------------
	
	public Camera[]	m_Cameras = null;

	//復数のカメラを無効にした際に参照する.
	protected bool[] m_CemarasEnable = null;

	//	外部で定義されるメンバ変数.
	public UIManager			m_uiManager;
	/// <summary>
	/// Holds the outer window opened most recently. TapMenu returns early while it is set, and
	/// CloseWindow destroys whatever it holds.
	/// </summary>
	protected GameObject		m_OuterUI;


	/// <summary>
	/// CoStart uses the front, pack and special scripts. The pack script's tutorial state is also
	/// read by TapMenu.
	/// </summary>
	public ShopFrontAppScript				m_FrontScript;
	public ShopPackAppScript				m_PackScript;
	public ShopSpecialAppScript				m_SpecialScript;
	public ShopPurchaseCPAppScript			m_PurchaseCPScript;
	
	/// <summary>
	/// CoStart hides these by scaling them to zero rather than deactivating them, so their objects
	/// stay active.
	/// </summary>
	public UIButton m_ButtonNoahPack;
	public UIButton m_ButtonNoahSpecial;	


	/// <summary>
	/// This holder is kept out of the inspector, and it is handed to the CP purchase window
	/// together with its current CP value.
	/// </summary>
	[HideInInspector]
	public Shop.ResourceHolder			m_Resource = new Shop.ResourceHolder();

	// サーバー接続用
	public ShopNetAccessScript	m_NetAccess = null;
	/// <summary>
	/// Set by CallLineupWindow before the request starts, so CreateLineupWindow, which runs later
	/// as a callback, can pass it to the lineup window.
	/// </summary>
	protected ShopPackData		m_PackData = null;
	/// <summary>
	/// Both request objects are created once per component and reused by every lineup or history
	/// call.
	/// </summary>
	protected Shop.CNetPackLineupRequest	m_NetLineupRequest = new Shop.CNetPackLineupRequest();
	protected Shop.CNetPackHistoryRequest	m_NetHistoryRequest = new Shop.CNetPackHistoryRequest();
	
	/// <summary>
	/// Prefix for shop prefabs. The CP purchase, CP lacking and info windows load from other
	/// folders.
	/// </summary>
	public static string	PrefabPath		= "SIM/Shop/Prefabs/";

	/*===========================================================================*/
	/*!
	 *  \brief   開始
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private IEnumerator CoStart()
	{
		// The screen stays black while the sub-screens initialize and only fades in at the end of
		// this coroutine.
		FadeManager.SetBlack();
		//ノアボタン表示
		if (LormeniaNoahHandler.GetInstance().ShowOfferButtonFlag()== true)
		{
		}
		else
		{
			m_ButtonNoahPack.gameObject.transform.localScale = Vector3.zero;
			m_ButtonNoahSpecial.gameObject.transform.localScale = Vector3.zero;
		}
		//CP値更新後、移動ならスペシャルページへ
		bool JumpCostUp = false;
		// The flag is read through a ref parameter. When it is true the shop opens on the special
		// page instead of the pack page.
		AppGlobal.GetShopCostUpJump(ref JumpCostUp);
		if(JumpCostUp == true)
		{
			// If no special script is assigned, the coroutine only waits for the front script.
			if(m_SpecialScript )
			{
				m_SpecialScript.InitialStart();
				// Polls once per frame until the special screen reaches EM_NORMAL.
				while (m_SpecialScript.Mode != ShopSpecialAppScript.EXEC_MODE.EM_NORMAL)
				{
					yield return null;
				}
			}
			// Waits for the front script to report Started, so that SetInitSpecial does not run
			// before it has started.
			while (!m_FrontScript.Started)
			{
				yield return null;
			}
			m_FrontScript.SetInitSpecial();
		}
		else
		{
			// This branch mirrors the special branch, using the pack screen and SetInitPack.
			if(m_PackScript )
			{
				m_PackScript.InitialStart();
				while (m_PackScript.Mode != ShopPackAppScript.EXEC_MODE.EM_NORMAL)
				{
					yield return null;
				}
			}
			while (!m_FrontScript.Started)
			{
				yield return null;
			}
			m_FrontScript.SetInitPack();
		}
		
		if (m_uiManager)
		{
			// Input is locked for the 0.2 second fade-in and unlocked after a wait of the same
			// length.
			m_uiManager.LockInput();
		}
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if (m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// Music starts first, then the startup coroutine runs over the following frames.
	/// </summary>
	private void Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		StartCoroutine(CoStart());
	}	
	
	/*===========================================================================*/
	/*!
	 *  \brief   仲間メニューを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void TapMenu()
	{
		//	無意味に生成されないように
		if (m_OuterUI != null)
		{
			// While an outer window is held, a second tap does nothing.
			return;
		}
		
		UICommon common = this.GetComponent<UICommon>();
		if (common)
		{
			common.PushOtherButton();

			//	ショップ内で使うチュートリアルとメニューの矢印の兼ね合いを上手くやる
			if (m_PackScript.IsTutorial()
			 && m_PackScript.TutorialStep == ShopPackAppScript.TUTORIAL_STEP.END)
			{
				common.SetTutorialArrow(10);
			}
		}

		// Records any GenericWindow found in the scene as the outer UI, so later taps return
		// early. If none exists, m_OuterUI stays null.
		GenericWindow outerWindow = FindObjectOfType(typeof(GenericWindow)) as GenericWindow;
		m_OuterUI = outerWindow ? outerWindow.gameObject : null;
		if (m_OuterUI == null)
		{
			return;
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   確認用のダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public ShopGenericWindowScript CallConfirmWindow(string message)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			// The new window takes over the slot, and the earlier object is not destroyed here.
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopConfirmWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		// The message goes to the first GenericWindow in the hierarchy. When there is none, null
		// is returned, but the window stays in the scene and in m_OuterUI.
		GenericWindow win = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		// The script is looked up on the root object only, so the result is null if it sits on a
		// child.
		return m_OuterUI.GetComponent<ShopGenericWindowScript>();
	}

	/*===========================================================================*/
	/*!
	 *  \brief   確認用のダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public ShopGenericWindowScript CallMessageWindow(string message)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopMessageWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		GenericWindow win = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		return m_OuterUI.GetComponent<ShopGenericWindowScript>();
	}

	/*===========================================================================*/
	/*!
	 *  \brief   上スクロールの確認用のダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallPoleConfirmWindow(string message)
	{
		// The pole windows do not use m_OuterUI. The caller owns the returned object, and
		// CloseWindow never destroys it.
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleConfirmWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);

		GenericWindow win = ui.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   上スクロールの確認用のダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallPoleMessageWindow(string message)
	{
		// Same steps as CallPoleConfirmWindow, using the message prefab.
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleMessageWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);

		GenericWindow win = ui.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   上スクロールのテキストウィンドウを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallPoleTextAreaWindow(string message)
	{
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPoleTextAreaWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);
		// The message is rendered centered, through the first text area component found in the
		// window.
		ReportTextAreaSystemScript text = ui.GetComponentInChildren<ReportTextAreaSystemScript>();
		text.AddString(message, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE);

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ガチャ結果確認ウィンドウ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallCardWindow()
	{
		// Returns the bare window with no content set, and m_OuterUI is left untouched. The caller
		// fills it in and owns it.
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackCardWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ガチャ連続結果確認ウィンドウ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallMultiCardWindow()
	{
		// Same as CallCardWindow, using the multiple-card prefab.
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackMultipleCardWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   インターセプトガチャ結果確認ウィンドウ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public GameObject CallInterceptorWindow()
	{
		// Same as CallCardWindow, using the interceptor prefab.
		GameObject ui = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackInterceptorWindow")) as GameObject;
		if (ui == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(ui);

		return ui;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   CP購入ウィンドウ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public CPPurchaseWindowScript CallCPPurchaseWindow()
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPPurchaseWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		CPPurchaseWindowScript herb = m_OuterUI.GetComponent<CPPurchaseWindowScript>();
		if (herb == null)
		{
			return null;
		}
		// The window receives the CP amount currently held by m_Resource together with the holder
		// itself.
		herb.SetInitData(m_Resource.Resource.cp, m_Resource);

		return herb;
	}

	/*===========================================================================*/
	/*!
	 *  \brief   CP足りない案内ダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public ShopGenericWindowScript CallCPLackingWindow(string message)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/CPPurchase/Prefabs/CPLackingWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		GenericWindow win = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		return m_OuterUI.GetComponent<ShopGenericWindowScript>();
	}

	/*===========================================================================*/
	/*!
	 *  \brief   スペシャル用の確認用のダイアログを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public ShopGenericWindowScript CallSpecialConfirmWindow(string message)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopSpecialConfirmWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		GenericWindow win = m_OuterUI.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		if (win == null)
		{
			return null;
		}
		win.m_Text = message;

		return m_OuterUI.GetComponent<ShopGenericWindowScript>();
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
		if (m_uiManager)
		{
			// Input is not unlocked afterwards, because the scene is replaced once the fade
			// finishes.
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		// Waits as long as the 0.2 second fade-out, so the load starts on a black screen.
		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel(next_scene);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ラインナップウィンドウを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	protected void CreateLineupWindow()
	{
		// Runs as the network callback. If the request failed, no window is created.
		if (m_NetLineupRequest.IsError())
		{
			return;
		}

		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackLineupWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);

		ShopPackLineupWindowScript lineup = m_OuterUI.GetComponent<ShopPackLineupWindowScript>();
		if (lineup != null)
		{
			// Combines the pack stored by CallLineupWindow with the server's lineup response.
			lineup.SetInitData(m_PackData ,m_NetLineupRequest.ResponseData);
		}
	}
	
	public void CallLineupWindow(ShopPackData packdata)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

	
		// サーバ通信開始.
		m_NetLineupRequest.Init(packdata.pack.id);
		m_PackData = packdata;
		m_NetAccess.ProcessNetAccess(m_NetLineupRequest, CreateLineupWindow);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   履歴ウィンドウを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	protected void CreateHistoryWindow()
	{
		if (m_NetHistoryRequest.IsError())
		{
			return;
		}

		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackHistoryWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return;
		}

		ShopPackHistoryWindowScript history = m_OuterUI.GetComponent<ShopPackHistoryWindowScript>();
		if (history != null)
		{
			history.SetInitData(m_NetHistoryRequest.ResponseData);
		}
	}
	
	/// <summary>
	/// Unlike the lineup call, the history request is not re-initialized and is sent as it stands.
	/// </summary>
	public void CallHistoryWindow()
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}
	
		// サーバ通信開始.
		m_NetAccess.ProcessNetAccess(m_NetHistoryRequest, CreateHistoryWindow);
	}

	/*===========================================================================*/
	/*!
	 *  \brief   コレクションのページへ飛ぶ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void ToCollection()
	{
		// Fades out, then loads the collection scene.
		StartCoroutine(WaitFadeOut("ShopCollection"));
	}

	/*===========================================================================*/
	/*!
	 *  \brief   クエストのページへ飛ぶ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void ToAction()
	{
		StartCoroutine(WaitFadeOut("DungeonSelect"));
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ランキングのページへ飛ぶ
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void ToRanking()
	{
		StartCoroutine(WaitFadeOut("Ranking"));
	}

	/*===========================================================================*/
	/*!
	 *  \brief   メッセージウィンドウを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public PoleGenericWindowScript CallSPInfoWindow(SIM_ShopInformation info)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return null;
		}
		SceneManager.AppendSceneRoot(m_OuterUI);

		InfoWindowScript win = m_OuterUI.GetComponentInChildren<InfoWindowScript>();
		win.Init(info.msg1, info.msg2, info.msg3 ,false);


		// Returns the pole window script from the root object, which is null if it sits on a
		// child.
		return m_OuterUI.GetComponent<PoleGenericWindowScript>();
	}

	/*===========================================================================*/
	/*!
	 *  \brief   ウィンドウを閉じる
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	private void CloseWindow()
	{
		// Destroys only the window held in m_OuterUI and clears the slot, so TapMenu can run
		// again.
		if (m_OuterUI)
		{
			Destroy(m_OuterUI);
			m_OuterUI = null;
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   起動シーンへ戻る
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void Exit()
	{
		// Loads the boot scene directly, without the fade used by the other transitions.
		SceneTransitionScript.LoadLevel("bootstrap");
	}

	/*===========================================================================*/
	/*!
	 *  \brief   前のパネルへ戻る
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void ToPreviousPanel()
	{
		// Delegates to the front script's previous-button handling.
		m_FrontScript.PushPreviousButton();
	}
	
	/*===========================================================================*/
	/*!
	 *  \brief   ノアボタンを押した時の処理
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void TapNoah()
	{
		LormeniaNoahHandler.GetInstance().Offer();
	}
	
	/*===========================================================================*/
	/*!
	 *  \brief   カメラを無効にする.
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void DisableCameras()
	{
		// An empty camera list is a no-op.
		if ( m_Cameras.Length <= 0 )
			return;
	
		if ( m_CemarasEnable == null )
		{
			// The saved-state array is allocated once, sized to the camera list at the first call.
			m_CemarasEnable = new bool[ m_Cameras.Length ] ;
		}
	
		for( int i=0; i<m_Cameras.Length; i++ )
		{
			// Each camera's state is saved before it is disabled. Calling this twice in a row
			// records false for every camera, so a later RestoreCameras leaves them all off.
			m_CemarasEnable[ i ] = m_Cameras[ i ].enabled ;
			m_Cameras[ i ].enabled = false ;
		}
	}


	/*===========================================================================*/
	/*!
	 *  \brief   カメラを元に戻す.
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void RestoreCameras()
	{
		if ( m_Cameras.Length <= 0 )
			return;

		// Reads the states saved by DisableCameras, which must have run first.
		for( int i=0; i<m_Cameras.Length; i++ )
		{
			m_Cameras[ i ].enabled = m_CemarasEnable[ i ] ;
		}
	}

	/*===========================================================================*/
	/*!
	 *  \brief   排出率ウィンドウを開く
	 * 
	 *  \param   none
	 *  \retval  none
	 */
	public void CallRateWindow(ShopPackData packdata)
	{
		//	多重生成対策.
		if (m_OuterUI != null)
		{
			m_OuterUI = null;
		}

		//	新規に生成.
		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "ShopPackRateWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			return;
		}

		SceneManager.AppendSceneRoot(m_OuterUI);
		// Places the window at the origin of its parent with a z offset of -10.
		m_OuterUI.transform.localPosition = new Vector3( 0.0f, 0.0f, -10.0f );

		ShopPackRateView rend = m_OuterUI.GetComponentInChildren<ShopPackRateView>();
		if( rend != null )
		{
			// The view is given the server base URL plus the rate page path, with the pack id as
			// the gacha_id query value.
			rend.m_url = ServerComWork.stBaseURL +  "web/GachaRateView.do?gacha_id=" + packdata.pack.id;
		}

	}


}
