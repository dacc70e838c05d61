/*
 * Runs the shop's card-pack screen as a Unity component. It fetches the pack list, builds one
 * scroll row per pack, and sends each tap to one of four coroutine flows: normal draw, high/low,
 * selection pack or box. Every flow shows a confirm window, sends an exec request, may play a draw
 * effect, updates resources and then waits on a result window whose status decides whether to
 * repeat, sell, change screen or call Restart. Restart and InitialStart both re-request the pack
 * list and end in Setup, which sets m_Mode back to EM_NORMAL. The flows share CurrentPack,
 * ConfirmIndex, ConfirmType and the request objects, and they advance the tutorial held in
 * TutorialStep.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An empty AddComponentMenu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class ShopPackAppScript : MonoBehaviour
{
	// -------------------------------------------------
	
	public ShopApplicationScript	ShopAppScript;

	// -------------------------------------------------
	
	public enum EXEC_MODE : byte
	{
		/// <summary>
		/// InitialStart sets EM_INITIAL_INIT, Restart sets EM_INIT, and Setup sets EM_NORMAL once
		/// the pack list has loaded. InitCampaign and CoHighLowSelect read the mode to tell these
		/// phases apart.
		/// </summary>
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

	// -------------------------------------------------
	
	private class CCallSubWindow
	{
		/// <summary>
		/// Base handler for a sub-window's three buttons; each defaults to doing nothing. The
		/// master's public OnOK, OnCancel and OnClose forward to whichever handler CurrentSub
		/// holds.
		/// </summary>
		public virtual void OnOK(ShopPackAppScript master) { }
		public virtual void OnCancel(ShopPackAppScript master) { }
		public virtual void OnClose(ShopPackAppScript master) { }
	}

	private class CCallConfirmWnd : CCallSubWindow
	{
		public virtual void Call(ShopPackAppScript master, string WndMessage)
		{
			// The (bool) cast is Unity's existence check on the returned window. The delegates
			// point back at the master, not at this object, so CurrentSub must be set before Call
			// for the taps to reach this handler.
			ShopGenericWindowScript c_img = master.ShopAppScript.CallConfirmWindow(WndMessage);
			if ((bool)c_img)
			{
				c_img.DlgtOnOK		= master.OnOK;
				c_img.DlgtOnCancel	= master.OnCancel;
				c_img.DlgtOnClose	= master.OnClose;
			}
		}
	}

	private class CCallMessageWnd : CCallSubWindow
	{
		public virtual void Call(ShopPackAppScript master, string WndMessage)
		{
			ShopGenericWindowScript c_img = master.ShopAppScript.CallMessageWindow(WndMessage);
			if ((bool)c_img)
			{
				c_img.DlgtOnOK		= master.OnOK;
				c_img.DlgtOnCancel	= master.OnCancel;
				c_img.DlgtOnClose	= master.OnClose;
			}
		}
	}

	/// <summary>
	/// Steps advance in declaration order. Init sets PUSH_DRAW_BUTTON; OK on a confirm window moves
	/// PUSH_CONFIRM_OK to SHOW_MESSAGE; the tutorial message moves it to PUSH_CARD_OK; the
	/// result-window arrow moves it to RETURN_TO_CITY; and the menu arrow moves it to END.
	/// Cancelling a confirm window drops the step back to PUSH_DRAW_BUTTON.
	/// </summary>
	public enum TUTORIAL_STEP : int
	{
		// カードガチャチュートリアル
		NONE = 0,
		PUSH_DRAW_BUTTON,
		PUSH_CONFIRM_OK,
		SHOW_MESSAGE,
		PUSH_CARD_OK,
		RETURN_TO_CITY,
        // 次チュートリアルへ引き継ぎ用
        END,
						
	};
						
	/// <summary>
	/// On the sell confirm, OK sends the delete request through SellCard, while cancel or close
	/// only reloads the pack list.
	/// </summary>
	private class CSubSellConfirm : CCallConfirmWnd
	{
		public override void OnOK(ShopPackAppScript master) { master.SellCard(); }
		public override void OnCancel(ShopPackAppScript master) { master.Restart(); }
		public override void OnClose(ShopPackAppScript master) { master.Restart(); }
	}
	
	/// <summary>
	/// Every button of this message window reloads the pack list.
	/// </summary>
	private class CSubSellMessage : CCallMessageWnd
	{
		public override void OnOK(ShopPackAppScript master) { master.Restart(); }
		public override void OnCancel(ShopPackAppScript master) { master.Restart(); }
		public override void OnClose(ShopPackAppScript master) { master.Restart(); }
	}
	
	/// <summary>
	/// Null means sub-window button taps are ignored. Init clears it on each reload, and ToCardSell
	/// sets it.
	/// </summary>
	private CCallSubWindow	CurrentSub = null;
	
	private CSubSellConfirm		SubSellConfirm		= new CSubSellConfirm();

	// -------------------------------------------------
	
	public CPPurchaseFlowScript m_CPPurchaseFlow;

	// -------------------------------------------------

	public ShopPackBuyButtonsScript 	PackBuyButtons;

	public ShopUIScrollList 			PackScrollList;

	public SpriteText 					OwnMonster;

	public SpriteText					MaxMonster;

	public SimpleSpriteSystemFont		m_PackName;
	
	public GameObject					m_PackScrollItem;

	// -------------------------------------------------
	
	protected Shop.CNetPacksRequest			NetRequestPacks = new Shop.CNetPacksRequest();

	// -------------------------------------------------
	
	protected ShopPackData	CurrentPack;
						
	/// <summary>
	/// Index 0 to 2 of the button the user tapped on CurrentPack. It is passed to every GetType,
	/// GetPoint and exec request.
	/// </summary>
	protected int	ConfirmIndex;
					
	/// <summary>
	/// Ticket type of the chosen button. UpdateResource hands it to
	/// PackBuyButtons.SetGachaResponse.
	/// </summary>
	protected int	ConfirmType;
	
	// -------------------------------------------------
	
	protected Shop.CNetPackExecRequest			NetRequestPackExec		= new Shop.CNetPackExecRequest();
	protected Shop.CNetPackSelectionExecRequest	NetRequestPackSelectionExec		= new Shop.CNetPackSelectionExecRequest();
	protected Shop.CNetDeleteRequest			NetRequestDelete		= new Shop.CNetDeleteRequest();

	/// <summary>
	/// Recreated on each box pass so the previous response can be compared with the new one. It is
	/// null at session start and after a lineup refresh, so no comparison happens then.
	/// </summary>
	protected Shop.CNetBoxListRequest			NetRequestBoxList;
	protected Shop.CNetBoxUpdateListRequest		NetRequestBoxUpdateList = new Shop.CNetBoxUpdateListRequest();


	// -------------------------------------------------
	
	protected int	m_MonsterNow = 0;
	/// <summary>
	/// Owned and maximum monster counts, taken from the pack-list response or the latest exec
	/// response.
	/// </summary>
	protected int	m_MonsterMax = 0;

	// -------------------------------------------------

	public	UIButton			CollectionButton;
	public	UIButton			PackHistoryButton;

	public	GameObject			m_TermBG;
	public	SystemText_ActiveScript		m_TermText;

	public	UIButton		m_BtnCancel;
	/// <summary>
	/// Set by TapCancel and polled by the effect coroutines to cut their waits short.
	/// CancelButtonBegin clears it before each draw.
	/// </summary>
	protected bool			m_bCancelEffect;

	/// <summary>
	/// Makes campaign windows show at most once per component instance. Awake resets it.
	/// </summary>
	protected bool			m_bShowCampaign	= false;

	// -------------------------------------------------

	private	TUTORIAL_STEP	m_TutorialStep	= TUTORIAL_STEP.NONE;
	public	TUTORIAL_STEP	TutorialStep
	{	
		get { return m_TutorialStep;}	
		set { m_TutorialStep = value; }	
	}

	public	CommonButton	m_MenuBtn;
	public	UIButton	m_LineupButton;
	public	UIButton	m_GoDungeonButton;
	public	UIButton	m_GoRankingButton;
	public	UIButton	m_DropRateButton;
	// -------------------------------------------------
	
	private bool		m_bInWhite = false;
	/// <summary>
	/// m_bInWhite is set once an effect has faded the screen to black, and each result window fades
	/// back in and clears it. m_CardDrawStarted stops a second normal-draw coroutine from starting.
	/// </summary>
	private bool		m_CardDrawStarted = false;

	// BOX
	private bool							m_BoxStarted = false;
	/// <summary>
	/// m_FlowCancel ends the box session loop. m_NeedRestart makes the session reload the pack list
	/// after it ends.
	/// </summary>
	private bool							m_FlowCancel = false;
	private bool							m_NeedRestart = false;
	private PoleGenericWindowScript			m_BoxGachaWindowObj;
	private ShopPackBoxGachaWindowScript	m_BoxGachaWindow;

	/// <summary>
	/// s_BGMFade is how long, in seconds, the BGM takes to fade to silence. s_WhiteFade is the
	/// length of the fade out after an effect and of the fade in before a result.
	/// </summary>
	private static float	s_BGMFade	= 0.1f;
	private static float	s_WhiteFade	= 0.35f;
	
	// コルーチンを利用してカードガチャ処理を実行する
	private IEnumerator CoFlowBoxGachaMng(ShopPackData pack)
	{
		// Guards against a second box session starting while one is still running.
		if (m_BoxStarted == true) yield break;
		m_BoxStarted = true;

		m_FlowCancel = false;
		m_NeedRestart = false;
		// Cleared so the first pass has no earlier response to compare against.
		NetRequestBoxList = null;

		// BOX
		GameObject windowObj = GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopBoxGachaWindow")) as GameObject;
		SceneManager.AppendSceneRoot(windowObj);
		// Moves the box window 1 unit along local z, the opposite sign of WindowOffsetZ's default.
		WindowOffsetZ(windowObj,1.0f);
		m_BoxGachaWindowObj = windowObj.GetComponent<PoleGenericWindowScript>();
		m_BoxGachaWindow = windowObj.GetComponentInChildren<ShopPackBoxGachaWindowScript>();
		// Each pass of CoFlowBoxGacha handles one draw or one refresh. The loop runs until a pass
		// sets m_FlowCancel: the window closed, a network error, a non-card prize or an unknown
		// selection. After a normal card draw the flag stays false, so the box list is fetched
		// again and shown updated.
		while (m_FlowCancel == false)
		{
		yield return StartCoroutine( CoFlowBoxGacha(pack) );
		}
		GameObject.Destroy(m_BoxGachaWindowObj.gameObject);
		m_BoxGachaWindowObj = null;
		m_BoxGachaWindow = null;
		NetRequestBoxList = null;

		// Set only once an exec has been attempted, so the pack list reloads only if a draw may
		// have changed resources.
		if (m_NeedRestart)
		{
			Restart();
		}

		m_BoxStarted = false;
		
		yield break;
	}	
	
	/// <summary>
	/// Callback for the CP purchase flow in box mode. On DONE it stores the new CP in the shared
	/// resource and in the open box window. Any other result does nothing here; the waiting loop in
	/// CoFlowBoxGacha reads the result itself.
	/// </summary>
	private void DoneBoxPurchase(CPPurchaseFlowScript.RESULT result, int cp)
	{
		if (result == CPPurchaseFlowScript.RESULT.DONE)
		{
			ShopAppScript.m_Resource.SetCP(cp);
			if (m_BoxGachaWindow != null)
			{
				m_BoxGachaWindow.SetCP(cp);
			}
		}
	}
	// コルーチンを利用してカードガチャ処理を実行する
	private IEnumerator CoFlowBoxGacha(ShopPackData pack)
	{
		// Keeps the previous response so refills and button changes can be detected.
		Shop.CNetBoxListRequest beforeNetRequestBoxList = NetRequestBoxList;
		NetRequestBoxList = new Shop.CNetBoxListRequest();
		NetRequestBoxList.id = pack.pack.id;

		yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestBoxList));
		if (NetRequestBoxList.IsError())
		{
			NetRequestBoxList = null;
			m_FlowCancel = true;
			yield break;
		}

		ShopAppScript.m_Resource.Resource	= NetRequestBoxList.ResponseData.data.resource;

		// A larger all_remain than before means the box was refilled. For example, 5 before and 50
		// now shows the notice. The previous response is then dropped, so no diff and no
		// button-change dialog follow.
		if(beforeNetRequestBoxList != null && beforeNetRequestBoxList.ResponseData.data.all_remain < NetRequestBoxList.ResponseData.data.all_remain)
		{
			string str = MLTable.GetString(ML_ID.COMMON_MESSAGE_POP_RE_WINDOW);
			string strMessage = str;
			InformationBarGlobalScript.pushMessage(strMessage, 1.5f);
			beforeNetRequestBoxList = null;
		}

		SIM_ShopPackGachaBoxList	beforeList = null;

		if( beforeNetRequestBoxList != null )
		{
			beforeList = beforeNetRequestBoxList.ResponseData.data;
		}

		// The previous list is null on the first pass and after a refill or refresh.
		m_BoxGachaWindow.SetInitData(NetRequestBoxList.ResponseData.data,beforeList);


		// Returns false when either response is null, so the dialog needs two consecutive fetches.
		if( ShowButtonChanged( beforeNetRequestBoxList, NetRequestBoxList ) )
		{
			string WndMessage = ButtonChangeMessage( beforeNetRequestBoxList, NetRequestBoxList );
			GameObject	windowObj = ShopAppScript.CallPoleTextAreaWindow(WndMessage);

			PoleGenericWindowScript window = windowObj.GetComponent<PoleGenericWindowScript>();
			// Pole windows report STATUS.NONE until the user answers, so this yields one frame at
			// a time.
			while( window.Status == PoleGenericWindowScript.STATUS.NONE )
			{	
				yield return null;
			}
			
			GameObject.Destroy( windowObj );
		}


		ShopPackData packdata = null;
		GameObject	WindowRootObj = null;

		do
		{
			// Reset on every iteration so a selection left from the previous round does not end
			// the wait at once.
			m_BoxGachaWindow.Result	= ShopPackBoxGachaWindowScript.SELECT.NONE;
			while(m_BoxGachaWindowObj.Status == PoleGenericWindowScript.STATUS.NONE && 
				  m_BoxGachaWindow.Result == ShopPackBoxGachaWindowScript.SELECT.NONE)
			{
				yield return null;
			}
			
			// A status on the box window itself means it was closed, which ends the whole session.
			if( m_BoxGachaWindowObj.Status != PoleGenericWindowScript.STATUS.NONE )
			{
				m_FlowCancel = true;
				yield break;
			}

			

			int resultIndex = 0;
			
			switch( m_BoxGachaWindow.Result )
			{
				case ShopPackBoxGachaWindowScript.SELECT.BUTTON_1:
					resultIndex = 0;
					break;
				case ShopPackBoxGachaWindowScript.SELECT.BUTTON_2:
					resultIndex = 1;
					break;
				case ShopPackBoxGachaWindowScript.SELECT.BUTTON_3:
					resultIndex = 2;
					break;
				// In a do-while, continue jumps to the condition. Because packdata is null, the
				// loop goes back to waiting for a selection.
				case ShopPackBoxGachaWindowScript.SELECT.REFRESH:
				{				
					//ラインナップ更新!
					{
						string str = MLTable.GetString(ML_ID.SHOP_REFRESH_CONFIRM); 
						string strMessage = str;
						
						GameObject ConfirmWindowObj = ShopAppScript.CallPoleConfirmWindow(strMessage);
						
						PoleGenericWindowScript window = ConfirmWindowObj.GetComponent<PoleGenericWindowScript>();
						while( window.Status == PoleGenericWindowScript.STATUS.NONE )
						{	
							yield return null;
						}
						
						PoleGenericWindowScript.STATUS doreset = window.Status;
						GameObject.Destroy( ConfirmWindowObj );

						if( doreset != PoleGenericWindowScript.STATUS.OK )
						{
							packdata = null;
							continue;
						}

					
						// Dropping the list means the next pass fetches the new lineup without
						// comparing it to the old one.
						NetRequestBoxList = null;

						NetRequestBoxUpdateList.id = pack.pack.id;
						yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestBoxUpdateList));
						if (NetRequestBoxUpdateList.IsError())
						{
							m_FlowCancel = true;
						}
						else
						{
							string str3 = MLTable.GetString(ML_ID.SHOP_REFRESH_COMPLETE); 
							string strMessage3 = str3;
							
							InformationBarGlobalScript.pushMessage(strMessage3, 1.5f);
						}
					}
					// Ends this pass. If the refresh succeeded, m_FlowCancel stays false and the
					// manager loop starts a fresh pass.
					yield break;
				}
				// No selection or an unknown value ends the session.
				case ShopPackBoxGachaWindowScript.SELECT.NONE:
				default:
					m_FlowCancel = true;
					yield break;
			}

			packdata = new ShopPackData();
			// A box list response carries its single pack at index 0.
			packdata.Init(NetRequestBoxList.ResponseData.data.packs[0],ShopAppScript.m_Resource, NetRequestBoxList.ResponseData.data.actplay_level);
			CurrentPack = packdata;
			ConfirmIndex = resultIndex;
			ConfirmType = CurrentPack.GetType(ConfirmIndex);
			
			bool CPCanceled = false;
						
			// While the chosen button costs CP and cannot be drawn, the purchase flow runs, and
			// Drawable is checked again after each DONE. Any other result abandons this selection.
			while( CurrentPack.GetType(ConfirmIndex) == CPUtil.TICKET_TYPE.CP && 
				  ! CurrentPack.Drawable(ConfirmIndex) )
			{
				//CP不足!
				m_CPPurchaseFlow.Begin( ShopAppScript.m_Resource.Resource.cp, DoneBoxPurchase );
				while( m_CPPurchaseFlow.GetResult() == CPPurchaseFlowScript.RESULT.NONE )
				{
					yield return null;
				}
				
				if( m_CPPurchaseFlow.GetResult() != CPPurchaseFlowScript.RESULT.DONE )
				{
					CPCanceled = true;
					break;
				}
			}

			// Setting packdata to null sends the do-while back to waiting for a button.
			if(CPCanceled)
			{
				packdata = null;
			}
			else
			{
				
				int use_point 		= CurrentPack.GetPoint(ConfirmIndex);
				int card_num 		= CurrentPack.GetCardNum(ConfirmIndex);
				
				
				// [TICKET_01] gets the ticket name, [VALUE_01] the per-button point cost and
				// [VALUE_02] the card count.
				string str = MLTable.GetString(ML_ID.SIM_SHOP_MESSAGE_043); 
				
				string WndMessage = str;
				WndMessage = WndMessage.Replace("[TICKET_01]",CurrentPack.GetTicketName(ConfirmIndex));
				WndMessage = WndMessage.Replace("[VALUE_01]", use_point.ToString());
				WndMessage = WndMessage.Replace("[VALUE_02]", card_num.ToString());
				
				WindowRootObj = ShopAppScript.CallPoleConfirmWindow(WndMessage);
				
				PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
				while( window.Status == PoleGenericWindowScript.STATUS.NONE )
				{	
					yield return null;
				}
				
				PoleGenericWindowScript.STATUS doit = window.Status;

				// On decline the window is destroyed and the loop repeats. On OK the window stays
				// open so WindowThunder can play over it.
				if( doit != PoleGenericWindowScript.STATUS.OK )
				{
					GameObject.Destroy( WindowRootObj );
					WindowRootObj = null;
					packdata = null;
				}	
			}		
		}while( packdata == null );		

		// Passes 0 as the third argument, as the normal draw flow does.
		NetRequestPackExec.Init( CurrentPack.pack.id, ConfirmIndex, 0 );
		yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackExec));
		if( NetRequestPackExec.IsError() )
		{
			if( WindowRootObj != null )
			{
				GameObject.Destroy( WindowRootObj );
				WindowRootObj = null;
			}
			// An error ends the session with a reload.
			m_NeedRestart = true;
			m_FlowCancel = true;
			yield break;
		}	


		// Once the exec has succeeded, the pack list must reload when the session ends.
		m_NeedRestart = true;


		SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;
		
		// Clears any earlier skip tap and shows the skip button before the effects start.
		CancelButtonBegin();

			
		if( WindowRootObj != null )
		{
			// The rarity effect plays over the still-open confirm window, which is destroyed only
			// afterwards.
			yield return StartCoroutine(WindowThunder(MaxRarity()));
			GameObject.Destroy( WindowRootObj );
			WindowRootObj = null;
		}
		
		// The draw animation plays only when the user preference flag is true; otherwise the flow
		// waits a single frame.
		if ( ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag() == true)
		{
			// Not awaited, so the BGM fade runs alongside the effect.
			StartCoroutine( BGMVolumeFade(1, 0, s_BGMFade) );
			{
				
				// Zero or one entry uses the single-card effect; more entries use the
				// multiple-card effect.
				if( GachaData.array.Length <= 1 )
				{
					yield return StartCoroutine( GachaEffectSingle( GachaMonsterID ) );
				}
				else
				{
					yield return StartCoroutine( GachaEffectMutiple( GachaMonsterID ) );
				}
			
				
				// The effect coroutines hide the box window, so it is shown again here.
				if( m_BoxGachaWindowObj )
				{
				m_BoxGachaWindowObj.gameObject.SetActive(true);
				}
				


				////////
				if( ShopAppScript )
				{
					ShopAppScript.RestoreCameras();
				}
			}
		
			BGMManager.Stop();
			BGMManager.Play( BGMManager.RequestID.BGM_010 );
		}
		else
		{
			yield return null;
		}
		
		
		// Runs before the prize check so resources update for any prize type.
		UpdateResource( GachaData );
		
		// Any prize other than a card ends the session with a reload.
		if( GachaData.array[0].prize_type != 100 /*カード以外*/ )
		{
			CancelButtonActivate( false );
			m_NeedRestart = true;
			m_FlowCancel = true;
			yield break;
		}
		
		
		// The box result window hides the repeat and dungeon buttons.
		ShopPackCardWindowScript.ButtonState	Repeatable	= ShopPackCardWindowScript.ButtonState.HIDE;
		ShopPackCardWindowScript.ButtonState	ToDungeon	= ShopPackCardWindowScript.ButtonState.HIDE;
		
		if ( GachaData.array.Length <= 1 )
		{
			SIM_ShopPackGachaExec.Array element = GachaData.array[0];
			
			ShopPackCardWindowScript.ButtonState	Sellable	;
			// add_u_id is the id BoxSellFlow deletes. A value of 0 disables the sell button.
			if( element.add_u_id != 0 )
			{
				Sellable	= ShopPackCardWindowScript.ButtonState.NORMAL;			
			}
			else
			{
				Sellable	= ShopPackCardWindowScript.ButtonState.DISABLE;			
			}
			
		
			GameObject windowObj = ShopAppScript.CallCardWindow();
			
			windowObj.transform.localPosition = Vector3.zero;
			ShopPackCardWindowScript windowScript = windowObj.GetComponent<ShopPackCardWindowScript>();		
			
			windowScript.SetInitData( element.monster, Repeatable, Sellable, ToDungeon );	
			
			// リザルト画面に移行するタイミングでUIを操作させないための処理	
			if ((bool)UIManager.instance) UIManager.instance.LockInput();
			
			yield return null;
			
			// Fades back in from the black left by the effect, then waits for the fade to finish.
			if( m_bInWhite == true )
			{
				m_bInWhite = false;
				FadeManager.BlackIn(s_WhiteFade);
				yield return new WaitForSeconds(s_WhiteFade);
			}

			MonsterDataBase.Monster mns = AppGlobal.GetMonster( element.monster.m_id );
			// Rarity 3 or 4 waits 3.8 s, calls the two review hooks, then waits 1 s more, all
			// while input is locked.
			switch( mns.rarity )
			{
				case 3:
				case 4:
					yield return new WaitForSeconds(3.8f);
					LormeniaNoahHandler.GetInstance().Review();
					BundleInfo.PostReviewGooglePlay(3);
					yield return new WaitForSeconds(1.0f);
					break;
			}

			if ((bool)UIManager.instance) UIManager.instance.UnlockInput();


			CancelButtonActivate( false );
			
			ShowTelopInterceptor( GachaData.telop, 1.5f );


			// Yields one frame at a time until the result window reports a status.
			while( windowScript.Status == ShopPackCardWindowScript.STATUS.NONE )
			{
				yield return null;
			}
			
			ShopPackCardWindowScript.STATUS retcard = windowScript.Status;
			// Waits 0.25 s before the result window is closed.
			yield return new WaitForSeconds(0.25f);
			// キャラを閉じる処理が必要
			windowScript.Close();
			
			GameObject.DestroyObject(windowObj);
			
			// OK and REPEAT both fall through. m_FlowCancel stays false, so the next pass fetches
			// the box list again; SELL first runs the sell dialog inline.
			switch( retcard )
			{
			case ShopPackCardWindowScript.STATUS.OK:				
				break;
			case ShopPackCardWindowScript.STATUS.REPEAT:
				break;
			case ShopPackCardWindowScript.STATUS.SELL:
				yield return StartCoroutine(BoxSellFlow());
				break;				
			}
			
		}
		else
		{
					
			// Several cards use the multi-card window, which has no sell route.
			GameObject windowObj = ShopAppScript.CallMultiCardWindow();
			ShopPackMultipleCardWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackMultipleCardWindowScript>();		
			
			windowScript.SetInitData( CurrentPack.pack.name, GachaData, Repeatable == ShopPackCardWindowScript.ButtonState.NORMAL, ToDungeon == ShopPackCardWindowScript.ButtonState.NORMAL );	
			
			yield return null;

			
			if( m_bInWhite == true )
			{
				m_bInWhite = false;
				FadeManager.BlackIn(s_WhiteFade);
				yield return new WaitForSeconds(s_WhiteFade);
			}
			CancelButtonActivate( false );
			
			ShowTelopInterceptor( GachaData.telop, 1.5f );

			while( windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE )
			{
				yield return null;
			}
			
			ShopPackMultipleCardWindowScript.STATUS retcard = windowScript.Status;	
			yield return new WaitForSeconds(0.25f);
			
			GameObject.DestroyObject(windowObj);
			
		}
		
		//カードいじり終わったー
		CancelButtonActivate( false );
	}
	
    /// <summary>
    /// Confirms and sells the first card of the last exec response, quoting 10 as the value. Cancel
    /// or a failed delete returns without a message, and control goes back to the box session.
    /// </summary>
    private IEnumerator BoxSellFlow()
	{
		string MonsName = Report.GetMonsterName(NetRequestPackExec.ResponseData.data.array[0].monster);
		
		string str = MLTable.GetString(ML_ID.SIM_COLLECTION_SELL_CONFIRM);
		string WndMessage = str; 
		WndMessage = WndMessage.Replace("[MONSTER_01]",MonsName);
		WndMessage = WndMessage.Replace("[VALUE_01]",10.ToString());
		GameObject	WindowRootObj = ShopAppScript.CallPoleConfirmWindow(WndMessage);
		
		PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
		while( window.Status == PoleGenericWindowScript.STATUS.NONE )
		{	
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = window.Status;
		
		GameObject.Destroy( WindowRootObj );
		
		if( ret != PoleGenericWindowScript.STATUS.OK )
		{
			yield break;
		}
		
		
		// add_u_id comes from NetRequestPackExec, so this must run before any other exec
		// overwrites that response.
		NetRequestDelete.Init( NetRequestPackExec.ResponseData.data.array[0].add_u_id );
		yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestDelete));
		
		if( NetRequestDelete.IsError() )
		{
			yield break;
		}
		
		string MonsName2 = Report.GetMonsterName(NetRequestPackExec.ResponseData.data.array[0].monster);
		
		{
			string str3 = MLTable.GetString(ML_ID.SIM_COLLECTION_RETURN_CP_OK);
			string strMessage3 = str3; 
			strMessage3 = strMessage3.Replace("[MONSTER_01]",MonsName2);
			strMessage3 = strMessage3.Replace("[VALUE_01]",10.ToString());
			
			InformationBarGlobalScript.pushMessage(strMessage3, 1.5f);
		}
		
		yield break;
	}	
	
	/// <summary>
	/// Loops through high/low rounds. Each round shows the choice window, confirms the cost, sends
	/// an exec with the chosen type and then shows the multi-card result. REPEAT reloads and loops;
	/// every other ending reloads and leaves.
	/// </summary>
	private IEnumerator CoHighLowSelect()
	{
		bool repeat = true;
		
		while( repeat )
		{
			int HighLowType = 0;
			
			GameObject window = GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackHighLowWindow")) as GameObject;
			SceneManager.AppendSceneRoot( window );
	
			ShopPackHighLowWindowScript script = window.GetComponent<ShopPackHighLowWindowScript>();
	
			//高低リザルト設定
			script.SetInitData( CurrentPack, ConfirmIndex, ShopAppScript.m_Resource.Resource.cp );
	
			// Stops waiting once the window is closed or a choice has been made.
			while( script.Status		== ShopPackHighLowWindowScript.STATUS.NONE && 
				  script.SelectStatus	== ShopPackHighLowWindowScript.SELECT_STATUS.NONE )
			{
				yield return null;
			}
			
			ShopPackHighLowWindowScript.SELECT_STATUS ret = script.SelectStatus;
			
			GameObject.Destroy( window );
			window		= null;
			script		= null;
			
			switch( ret )
			{
				// Closing without a choice leaves without a reload.
				case ShopPackHighLowWindowScript.SELECT_STATUS.NONE:
					yield break;
				case ShopPackHighLowWindowScript.SELECT_STATUS.HIGH:
					HighLowType = 0;
					break;
				case ShopPackHighLowWindowScript.SELECT_STATUS.LOW:
					HighLowType = 1;
					break;
			}
			
			
			// bonus_endがある場合、ページ切り替えで時間が過ぎてしまう可能性がある
			// その判定は常に行わなくてはいけないので、非同期処理時にポーリングで行う。
			bool isBonusTime = (0 < CurrentPack.pack.high_low.t_bonus_tm && 0<ServerWebAccessMain.GetSecondsRemaining(CurrentPack.pack.high_low.t_bonus_tm_c));

			//アラート
			string confirm_message = GenHighLowConfirmMessage();
			
			GameObject	WindowRootObj = ShopAppScript.CallPoleConfirmWindow(confirm_message);
			if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
			{
				GenericWindow wnd = WindowRootObj.GetComponentInChildren<GenericWindow>();
				wnd.SetTutorialArrow(GenericWindow.SE_KIND.BTN_1);
			}
			
			PoleGenericWindowScript window2 = WindowRootObj.GetComponent<PoleGenericWindowScript>();
			while( window2.Status == PoleGenericWindowScript.STATUS.NONE )
			{
				// The confirm message was built while the bonus was running. If the countdown
				// drops below 1 second with the window still open, the window is cancelled.
				if (isBonusTime)
				{
					if (ServerWebAccessMain.GetSecondsRemaining(CurrentPack.pack.high_low.t_bonus_tm_c) < 1)
					{
						window2.TapCancel();
						break;
					}
				}
				yield return null;
			}
			
			PoleGenericWindowScript.STATUS ret2 = window2.Status;
			
			// Declining puts the tutorial back at the draw-button step and leaves without a
			// reload.
			if( ret2 != PoleGenericWindowScript.STATUS.OK )
			{
				if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK || 
				   TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON )
				{
					TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
					PackBuyButtons.ShowTutorialArrow();
				}
				
				GameObject.Destroy( WindowRootObj );
				yield break;
			}
			
			if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
			{
				TutorialStep = TUTORIAL_STEP.SHOW_MESSAGE;
			}
			
			// HighLowType is 0 for HIGH and 1 for LOW.
			NetRequestPackExec.Init( CurrentPack.pack.id, ConfirmIndex, HighLowType );
			yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackExec));
			// A response without high_low data is handled the same way as a network error.
			if( NetRequestPackExec.IsError() || NetRequestPackExec.ResponseData.data.high_low == null)
			{
				if( WindowRootObj != null )
				{
					GameObject.Destroy( WindowRootObj );
					WindowRootObj = null;
				}
				Restart();
				
				yield break;
			}		
			
			SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;
			
			CancelButtonBegin();
			
			if( WindowRootObj != null )
			{
				yield return StartCoroutine(WindowThunder(MaxRarity()));
				GameObject.Destroy( WindowRootObj );
				WindowRootObj = null;
			}
			
			if ( ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag() == true)
			{
				StartCoroutine( BGMVolumeFade(1, 0, s_BGMFade) );
				{
					if( GachaData.array.Length <= 1 )
					{
						yield return StartCoroutine( GachaEffectSingle( GachaMonsterID ) );
					}
					else
					{
						yield return StartCoroutine( GachaEffectMutiple( GachaMonsterID ) );
					}
					

					////////
					if( ShopAppScript )
					{
						ShopAppScript.RestoreCameras();
					}
				}
				
				BGMManager.Stop();
				BGMManager.Play( BGMManager.RequestID.BGM_010 );
			}
			else
			{
				yield return null;
			}
			
	        UpdateResource( GachaData );
			
			if( GachaData.array[0].prize_type != 100 /*カード以外*/ )
			{
				CancelButtonActivate( false );
				Restart();
				yield break;
			}
	
			GameObject windowObj = ShopAppScript.CallMultiCardWindow();
			ShopPackMultipleCardWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackMultipleCardWindowScript>();		
			// Always offers repeat and never the dungeon button.
			windowScript.SetInitData( CurrentPack.pack.name, GachaData, true /*同じガチャ*/, false /*ダンジョン*/ );	
			
			yield return null;
			
			if( m_bInWhite == true )
			{
				m_bInWhite = false;
				FadeManager.BlackIn(s_WhiteFade);
				yield return new WaitForSeconds(s_WhiteFade);
			}
			CancelButtonActivate( false );
			
			
			if( TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE )
			{
				yield return new WaitForSeconds(1f);
				GameObject tutorialWnd = TutorialMessageWindow(windowObj);
				PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
				while( tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE )
				{	
					yield return null;
				}
				
				GameObject.Destroy( tutorialWnd );
				TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
			}
			
			if( TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK )
			{
				windowScript.SetTutorialArrow();
				TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
			}
			
			// The high/low telop lines are shown for 2.5 s, longer than the general ones.
			ShowTelopInterceptor( GachaData.high_low.telop, 2.5f );
			ShowTelopInterceptor( GachaData.telop, 1.5f );
			
			while( windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE )
			{
				yield return null;
			}
			
			ShopPackMultipleCardWindowScript.STATUS retcard = windowScript.Status;
			
			yield return new WaitForSeconds(0.25f);
			
			GameObject.DestroyObject(windowObj);
			
			
			switch( retcard )
			{
				case ShopPackMultipleCardWindowScript.STATUS.OK:
					break;
				// Restart sets EM_INIT; waiting until Setup sets EM_NORMAL means the next round
				// uses the reloaded list. InitPacks then selects the row whose id matches the old
				// CurrentPack.
				case ShopPackMultipleCardWindowScript.STATUS.REPEAT:
					Restart();
					while( m_Mode == EXEC_MODE.EM_INIT )
					{
						yield return null;
					}
					repeat = true;
					continue;
			}
			
			// OK and any other status reload the list and end the loop.
			Restart();
			repeat = false;	
		}
		
		// Runs only when the loop exits normally, since the early yield breaks skip it.
		if( TutorialStep == TUTORIAL_STEP.RETURN_TO_CITY )
		{
			m_MenuBtn.SetTutorialArrow();	
			TutorialStep = TUTORIAL_STEP.END;
		}
	}

	// セレクションパックの処理
	private IEnumerator CoSelectPackFlow()
	{
		string confirm_message = GenConfirmMessage();
		
		GameObject	WindowRootObj = ShopAppScript.CallPoleConfirmWindow(confirm_message);
		
		
		if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
		{
			GenericWindow wnd = WindowRootObj.GetComponentInChildren<GenericWindow>();
			wnd.SetTutorialArrow(GenericWindow.SE_KIND.BTN_1);
		}
		
		PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
		while( window.Status == PoleGenericWindowScript.STATUS.NONE )
		{	
			yield return null;
		}
		
		PoleGenericWindowScript.STATUS ret = window.Status;
		
		if( ret != PoleGenericWindowScript.STATUS.OK )
		{
			if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK || 
			   TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON )
			{
				TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
				PackBuyButtons.ShowTutorialArrow();
			}
			
			GameObject.Destroy( WindowRootObj );
			yield break;
		}

		if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
		{
			TutorialStep = TUTORIAL_STEP.SHOW_MESSAGE;
		}
		
		// Initialised once before the loop. RETRY re-initialises it with only the held indexes.
		NetRequestPackSelectionExec.Init( CurrentPack.pack.id, ConfirmIndex );
		
		// Kept outside the loop so the last window's values can be used after it ends.
		int[] holdIndexes = null;
		string[] telop = null;
		bool repeatdraw = true;
		while( repeatdraw == true )
		{
			yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackSelectionExec));
			if( NetRequestPackSelectionExec.IsError() )
			{
				if( WindowRootObj != null )
				{
					GameObject.Destroy( WindowRootObj );
					WindowRootObj = null;
				}
				Restart();
				yield break;
			}		
			
			SIM_ShopPackGachaSelectionExec GachaData = NetRequestPackSelectionExec.ResponseData.data;
			
			CancelButtonBegin();
			
			if( WindowRootObj != null )
			{
				// Rarity is taken from the selection response, not from NetRequestPackExec.
				yield return StartCoroutine(WindowThunder(MaxRaritySelection()));
				GameObject.Destroy( WindowRootObj );
				WindowRootObj = null;
			}
			
			if ( ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag() == true)
			{
				StartCoroutine( BGMVolumeFade(1, 0, s_BGMFade) );
				{
					if( GachaData.array.Length <= 1 )
					{
						yield return StartCoroutine( GachaEffectSingle( GachaMonsterIDSelection ) );
					}
					else
					{
						yield return StartCoroutine( GachaEffectMutiple( GachaMonsterIDSelection ) );
					}
					

					////////
					if( ShopAppScript )
					{
						ShopAppScript.RestoreCameras();
					}
				}
				BGMManager.Stop();
				BGMManager.Play( BGMManager.RequestID.BGM_010 );
			}
			else
			{
				yield return null;
			}
			
            UpdateResource( GachaData );
			
			if( GachaData.array[0].prize_type != 100 /*カード以外*/ )
			{
				CancelButtonActivate( false );
				Restart();
				yield break;
			}
			
			
			// Created straight from its prefab rather than through a ShopAppScript helper.
			GameObject windowObj = GameObject.Instantiate(ResourceManager.Load("SIM/SelectionPack/Prefabs/SelectionPackWindow")) as GameObject;
			SelectionPackWindowScript windowScript = windowObj.GetComponentInChildren<SelectionPackWindowScript>();		
			
			windowScript.SetInitData( GachaData, CurrentPack.pack );	
			yield return null;
			
			if( m_bInWhite == true )
			{
				m_bInWhite = false;
				FadeManager.BlackIn(s_WhiteFade);
				yield return new WaitForSeconds(s_WhiteFade);
			}
			CancelButtonActivate( false );
			
			if( TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE )
			{
				yield return new WaitForSeconds(1f);
				GameObject tutorialWnd = TutorialMessageWindow(windowObj);
				PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
				while( tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE )
				{	
					yield return null;
				}
				
				GameObject.Destroy( tutorialWnd );
				TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
			}
			
			if( TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK )
			{
				windowScript.SetTutorialArrow();
				TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
			}
			
			ShowTelopInterceptor( GachaData.telop, 1.5f );
			
			while( windowScript.Status == SelectionPackWindowScript.STATUS.NONE )
			{
				yield return null;
			}
			
			SelectionPackWindowScript.STATUS retcard = windowScript.Status;	
			
			// Read before the window is destroyed.
			holdIndexes = windowScript.GetHoldIndexes();
			telop = windowScript.Telop;
			
			yield return new WaitForSeconds(0.25f);
			
			GameObject.DestroyObject(windowObj);
			
			
			switch( retcard )
			{
				case SelectionPackWindowScript.STATUS.OK:
					break;
				case SelectionPackWindowScript.STATUS.RETRY:
					// Re-sends without a confirm window. Because WindowRootObj is null, no thunder
					// effect plays on later draws.
					NetRequestPackSelectionExec.Init( holdIndexes );
					repeatdraw = true;
					continue;
			}
				
			repeatdraw = false;		
			
		}
		
		// Shows the telop of the last window the user closed, then reloads.
		ShowTelopInterceptor( telop, 1.5f );
		Restart();
		
		if( TutorialStep == TUTORIAL_STEP.RETURN_TO_CITY )
		{
			m_MenuBtn.SetTutorialArrow();	
			TutorialStep = TUTORIAL_STEP.END;
		}
	}
	
	
	// -------------------------------------------------

	private void Awake()
	{
		// Lets InitCampaign show campaign windows again for a new instance.
		m_bShowCampaign = false;
	}

	private void Start()
	{
		// Hidden until OnSelectPack shows them for a pack that qualifies.
		if( m_GoDungeonButton != null )
		{
			m_GoDungeonButton.gameObject.SetActive( false );
		}
		if( m_GoRankingButton != null )
		{
			m_GoRankingButton.gameObject.SetActive( false );
		}
	}

	// 演出中に止めるボタン有効化
	private void CancelButtonBegin()
	{
		// The flag is cleared before the button appears, so a skip tap left from an earlier draw
		// cannot cut the new effect short.
		m_bCancelEffect = false;
		CancelButtonActivate( true );
	}

	/// <summary>
	/// Sets enabled, input control and active state together, so a hidden button also takes no
	/// taps.
	/// </summary>
	private void CancelButtonActivate(bool bActive)
	{
		m_BtnCancel.enabled = bActive;
		m_BtnCancel.controlIsEnabled = bActive;
		m_BtnCancel.gameObject.SetActive( bActive );
	}

	// パック行の生成
	private GameObject CreatePack(SIM_ShopPackGacha data, int index)
	{
		// Returns null for status 0 packs, a failed instantiate, a row without ShopPackScript, or
		// an Init that fails. Rows are destroyed in the last two cases, and InitPacks skips every
		// null.
		if( data.packs[index].status == 0 )
		{
			return null;
		}

		GameObject pack_object = GameObject.Instantiate( m_PackScrollItem ) as GameObject;
		if( pack_object == null )
		{
			return null;
		}
		pack_object.SetActive( true );

		ShopPackScript ctrl = pack_object.GetComponent<ShopPackScript>();
		if( ctrl == null )
		{
			GameObject.Destroy( pack_object );
			return null;
		}

		ShopPackData packdata = new ShopPackData();
		packdata.Init( data.packs[index], ShopAppScript.m_Resource, data.actplay_level );
		if( ! ctrl.Init( packdata ) )
		{
			GameObject.Destroy( pack_object );
			return null;
		}

		return pack_object;
	}
	
	// -------------------------------------------------
	// タップでの呼び出し.
	// ・ボタンタップ
	
	// DB初期化.
	private void InitPacks()
	{
		// Picks the pack to scroll to. ShopContextScript.data comes first and is consumed into
		// CurrentPack, whose id becomes HotBuy. A ShopActDungeon value of 0 or more overrides it
		// and is reset to -1. For example, after ToAction stores id 12, returning to the shop
		// selects pack 12.
		int HotBuy = -1;
		if (ShopContextScript.data != null)
		{
			CurrentPack = ShopContextScript.data;
			ShopContextScript.data = null;
		}
		if (CurrentPack != null)
		{
			HotBuy = CurrentPack.pack.id;
			CurrentPack = null;
		}
		if (AppGlobal.ShopActDungeon >= 0)
		{
			HotBuy = AppGlobal.ShopActDungeon;
			AppGlobal.ShopActDungeon = -1;
		}
		
		// Old rows are deleted before unused assets are unloaded, so their assets can be freed.
		PackScrollList.ClearList( /*delete_gameobj=*/true );
		AppGlobal.UnloadUnusedAssets();
		
		GameObject HotBuyItem = null;

		for(int scroll_index = 0; scroll_index < NetRequestPacks.ResponseData.data.packs.Length; scroll_index++)
		{
			SIM_ShopPack pack = NetRequestPacks.ResponseData.data.packs[scroll_index];
			
			GameObject pack_object = CreatePack( NetRequestPacks.ResponseData.data, scroll_index );
			if (pack_object == null) continue;
			PackScrollList.AddItem( pack_object );
			
			// The first row built is the default. Later rows replace it only under the tutorial
			// rule or the HotBuy match, and the tutorial rule lets the last matching row win.
			if (HotBuyItem == null)
			{
				HotBuyItem = pack_object;
			}
			else if( TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON )
			{
				//ハイロウ選択チュートであることを優先する
				//ハイロウのチュートは boss = 0 のカテゴリを選ぶ
				ShopPackData spd = new ShopPackData();
				spd.Init( NetRequestPacks.ResponseData.data.packs[scroll_index], ShopAppScript.m_Resource, NetRequestPacks.ResponseData.data.actplay_level);
				if( spd.TutorialPack(0) )
				{
					HotBuyItem = pack_object;
				}
			}
			else if( HotBuy == pack.id)
			{
				HotBuyItem = pack_object;
			}
		}
		
		if( HotBuyItem != null)
		{
			UIListItemContainer item = HotBuyItem.GetComponent<UIListItemContainer>();
			// Scrolls instantly. CurrentPack stays null if no row was built, since it was cleared
			// above.
			PackScrollList.ScrollToItem( item, /*time=*/0.0f );
			ShopPackScript ctrl = HotBuyItem.GetComponent<ShopPackScript>();
			if( ctrl != null)
			{
				ctrl.SetSelectState( true /*initial*/);
				CurrentPack = ctrl.data;
			}
		}
	}
	
	private void InitOwnTexts()
	{
		// Unity's bool check skips labels that are not assigned.
		if( OwnMonster )
		{
			OwnMonster.Text = NetRequestPacks.ResponseData.data.monster_now.ToString();
		}
		if( MaxMonster )
		{
			MaxMonster.Text = NetRequestPacks.ResponseData.data.monster_max.ToString();
		}
	}

	private void InitCampaign()
	{
		// Runs only once per instance, even though Init runs on every reload.
		if( m_bShowCampaign == true ) return;

		m_bShowCampaign = true;

		if( NetRequestPacks.ResponseData.data.info != null && 
		   NetRequestPacks.ResponseData.data.info.Length > 0)
		{
			bool bWait = false;
			// Setup calls Init before it sets EM_NORMAL, so only the InitialStart path sees
			// EM_INITIAL_INIT here.
			if( m_Mode == EXEC_MODE.EM_INITIAL_INIT )
			{
				bWait = true;
			}
			StartCoroutine( ShowCampaign(NetRequestPacks.ResponseData.data.info,bWait));
		}
	}
	
	private IEnumerator ShowCampaign(SIM_ShopInformation[] infos,bool bWait)
	{
		// With bWait it yields one zero-second wait before the first window.
		if( bWait == true )
		{
			float wait = 0.0f;
			yield return new WaitForSeconds(wait);
		}
		
		// Windows are shown one at a time, and each is destroyed before the next opens.
		for(int i=0;i <  infos.Length;i++)
		{
			PoleGenericWindowScript window = ShopAppScript.CallSPInfoWindow( infos[i] );
			while( window.Status == PoleGenericWindowScript.STATUS.NONE )
			{	
				yield return null;
			}
			
			GameObject.Destroy( window.gameObject );
		}
		
		yield break;
	}

	// 初期化.
	private void Init()
	{
		// 使用しない
		CancelButtonActivate( false );
		
		//移行先サブ
		CurrentSub			= null;

		// The tutorial starts only from NONE, so a reload never resets a tutorial already under
		// way.
		if( TutorialStep == TUTORIAL_STEP.NONE && IsTutorial() )
		{
			TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
		}
		
		// Builds the rows first, then the count labels, then the campaign windows; all three read
		// the current NetRequestPacks response.
		InitPacks();
		InitOwnTexts();
		InitCampaign();

	}
	
	// 設定.
	private void Setup()
	{
		// A failed pack-list request leaves the shop instead of building rows.
		if( NetRequestPacks.IsError() )
		{
			ShopAppScript.Exit();
			return;
		}
		ShopAppScript.m_Resource.Resource	= NetRequestPacks.ResponseData.data.resource;
		
		m_MonsterNow = NetRequestPacks.ResponseData.data.monster_now;
		m_MonsterMax = NetRequestPacks.ResponseData.data.monster_max;

		Init();
		
		// Set last, after Init, which the mode check in InitCampaign depends on.
		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	
	IEnumerator WaitPrefetch()
	{
		// Waits for the shared prefetch to finish, then adopts its request object. Later Restarts
		// reuse that object.
		while ( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY )
		{
			yield return null;
		}
		
		NetRequestPacks = CShopPrefetch.s_NetRequestPacks;
		
		CommonPrefetch.Reset();
		
		Setup();
	}

	// 初回起動
	public void InitialStart()
	{
		// Set before the request so InitCampaign can tell the first start from a reload.
		m_Mode = EXEC_MODE.EM_INITIAL_INIT;
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE )
		{
			StartCoroutine( WaitPrefetch() );
			return;
		}
		ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestPacks, Setup);
	}

	// 再起動.
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		// Setup runs as the completion callback and sets the mode back to EM_NORMAL.
		ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestPacks, Setup);
	}
	//==============================================
	// サブウィンドウ関連.
	// ・OKボタンタップ
	public void OnOK()
	{
		// Taps are ignored when no sub-window handler is active.
		if( CurrentSub != null )
		{
			CurrentSub.OnOK(this);
		}
	}
	// ・CANCELボタンタップ
	public void OnCancel()
	{
		if( CurrentSub != null )
		{
			CurrentSub.OnCancel(this);
		}
	}
	// ・ウィンドウクローズ
	public void OnClose()
	{
		if( CurrentSub != null )
		{
			CurrentSub.OnClose(this);
		}
	}

	//==============================================
	// ショップ購入画面関連.
	// ・ショップ行をタップ時
	public void OnSelectPack(ShopPackData shoppack)
	{
		CurrentPack = shoppack;
		// CurrentPack is assigned before the null check, so a null pack also clears the selection.
		if( CurrentPack == null)
		{
			return;
		}
		if( m_PackName )
		{
			m_PackName.m_Text = CurrentPack.Name;
			m_PackName.SetText();
		}
		
		if( PackBuyButtons )
		{
			PackBuyButtons.SetPack( shoppack );
		}

		// The lineup button shows only for packs that are not box packs.
		m_LineupButton.gameObject.SetActive( CurrentPack.pack.is_box == 0 );
		// A non-empty term message shows its background at scale 1; otherwise the background is
		// hidden at scale 0 and the text is cleared.
		if(shoppack.TermMessage.Length > 0)
		{
			if(m_TermBG != null)
			{
				m_TermBG.transform.localScale = Vector3.one;
			}
			m_TermText.Text = HTMLUtility.ProcessNewLine( shoppack.TermMessage );
		}
		else
		{
			if(m_TermBG != null)
			{
				m_TermBG.transform.localScale = Vector3.zero;
			}
			m_TermText.Text = string.Empty;
		}

		if( m_GoDungeonButton != null )
		{
			m_GoDungeonButton.gameObject.SetActive( CurrentPack.IsDungeonPack() );
		}
		
		if( m_GoRankingButton != null )
		{
			// Ranking shows for boss packs and drop rates when is_rate_view is set.
			m_GoRankingButton.gameObject.SetActive( CurrentPack.pack.is_boss != 0);
		}
		
		if( m_DropRateButton != null )
		{
			m_DropRateButton.gameObject.SetActive( CurrentPack.pack.is_rate_view != 0 );
		}
	}

	//==============================================
	
	//ラインナップ表示
	private void TapLineup()
	{
		if( ShopAppScript && CurrentPack != null )
		{
			ShopAppScript.CallLineupWindow(CurrentPack);
		}
	}
	//==============================================
	
	public void OnTapped(ShopPackData pack,int index)
	{
		// Stores the tap in shared state that every later flow reads.
		CurrentPack		= pack;
		ConfirmIndex	= index;
		ConfirmType		= CurrentPack.GetType(index);

		CallPackWindow();
	}

	/// <summary>
	/// Routes the tap: high/low packs first, then selection packs, then the normal draw. Each route
	/// may start the CP purchase flow instead; DoneCPPurchase calls this method again after a DONE,
	/// so the check runs once more.
	/// </summary>
	private void CallPackWindow()
	{
		// ハイロウ
		if( CurrentPack.pack.high_low != null )
		{
			bool bCPPurchaseFlow = false;
			if( CurrentPack.GetType( ConfirmIndex ) == CPUtil.TICKET_TYPE.CP )
			{
				// When a bonus end time is set and has passed, the needed CP is t_over_cp. For
				// example, t_over_cp 300 with 250 CP opens the purchase flow. Otherwise Drawable
				// decides.
				if( CurrentPack.pack.high_low.t_bonus_tm > 0 && 
				   ServerWebAccessMain.GetSecondsRemaining(CurrentPack.pack.high_low.t_bonus_tm_c) < 1 )
				{
					if( CurrentPack.pack.high_low.t_over_cp > ShopAppScript.m_Resource.Resource.cp )
					{
						bCPPurchaseFlow = true;
					}
				}
				else if( ! CurrentPack.Drawable(ConfirmIndex) )
				{
					bCPPurchaseFlow = true;
				}
			}
			
			if( bCPPurchaseFlow )
			{
				//CP不足!
				m_CPPurchaseFlow.Begin( ShopAppScript.m_Resource.Resource.cp, DoneCPPurchase );
				return;
			}
			CallHighLowSelect();
			return;
		}

		// 通常セレクション
		if( CurrentPack.pack.is_selection != 0 )
		{
			bool bCPPurchaseFlow = false;
			if( CurrentPack.GetType( ConfirmIndex ) == CPUtil.TICKET_TYPE.CP &&
			   ! CurrentPack.Drawable(ConfirmIndex) )
			{
				bCPPurchaseFlow = true;
			}
			
			if( bCPPurchaseFlow )
			{
				//CP不足!
				m_CPPurchaseFlow.Begin( ShopAppScript.m_Resource.Resource.cp, DoneCPPurchase );
				return;
			}
			CallSelectPackFlow();
			return;
		}

		
		// Built before the CP check but used only if the draw goes ahead.
		string WndMessage = GenConfirmMessage();


		
		int ConfirmType		= CurrentPack.GetType(ConfirmIndex);

				
		bool bCPPurchaseFlow2 = false;

		// Normal packs also open the purchase flow for the mixed ticket type.
		if( ! CurrentPack.Drawable(ConfirmIndex) && 
		   ( ConfirmType == CPUtil.TICKET_TYPE.CP || 
			ConfirmType == CPUtil.TICKET_TYPE.MIXED_TICKET_FOR_CUTIN ) )
		{
			bCPPurchaseFlow2 = true;
		}
		
		if( bCPPurchaseFlow2 )
		{
			//CP不足!
			m_CPPurchaseFlow.Begin( ShopAppScript.m_Resource.Resource.cp, DoneCPPurchase );
			return;
		}
		CallCardFlow( WndMessage );
	}

	/// <summary>
	/// Fills template 043 with the ticket name, total cost and draw count.
	/// </summary>
	private string MakeConfirmMessage(int draw_num,int use_point)
	{

		string str = MLTable.GetString(ML_ID.SIM_SHOP_MESSAGE_043); 
		string WndMessage = str;
		WndMessage = WndMessage.Replace("[TICKET_01]",CurrentPack.GetTicketName(ConfirmIndex));
		WndMessage = WndMessage.Replace("[VALUE_01]", use_point.ToString());
		WndMessage = WndMessage.Replace("[VALUE_02]", draw_num.ToString());

		return WndMessage;
	}

	/// <summary>
	/// Fills template 027 with the main cost, ticket name, secondary cost and draw count.
	/// </summary>
	private string MakeConfirmTicketCPMessage(int use_point,int use_point2,int draw_num)
	{

		string str = MLTable.GetString(ML_ID.SIM_SHOP_MESSAGE_027); 
		string WndMessage = str;
		WndMessage = WndMessage.Replace("[VALUE_01]",use_point.ToString());
		WndMessage = WndMessage.Replace("[TICKET_01]",CurrentPack.GetTicketName(ConfirmIndex));
		WndMessage = WndMessage.Replace("[VALUE_02]",use_point2.ToString());
		WndMessage = WndMessage.Replace("[VALUE_03]", draw_num.ToString());

		return WndMessage;
	}

	private string GenConfirmMessage()
	{
		// The mixed type quotes both costs for a single draw. Other types quote the per-draw point
		// times the draw count; for example, 50 × 10 gives a total of 500.
		if( CurrentPack.GetType( ConfirmIndex ) == CPUtil.TICKET_TYPE.MIXED_TICKET_FOR_CUTIN )
		{
			int use_point 		= CurrentPack.GetPoint(ConfirmIndex);
			int use_point2		= CurrentPack.GetSubPoint(ConfirmIndex);

			return MakeConfirmTicketCPMessage( use_point, use_point2, 1 );
		}
		else
		{
			int use_point 		= CurrentPack.GetPoint(ConfirmIndex);
			int draw_num 		= CurrentPack.GetDrawCount(ConfirmIndex);

			int use_pointtotal	= use_point * draw_num;

			return MakeConfirmMessage( draw_num, use_pointtotal );
		}

	}

	private string GenHighLowConfirmMessage()
	{
		int use_point2;
		
		// Past the bonus end, t_over_cp replaces the normal point as the per-draw price, then it
		// is multiplied by the draw count.
		if( CurrentPack.pack.high_low.t_bonus_tm > 0 && 
		   ServerWebAccessMain.GetSecondsRemaining(CurrentPack.pack.high_low.t_bonus_tm_c) < 1 )
		{
			use_point2	= CurrentPack.pack.high_low.t_over_cp;
		}
		else
		{
			use_point2	= CurrentPack.GetPoint(ConfirmIndex);
		}
		int draw_num	= CurrentPack.GetDrawCount(ConfirmIndex);

		int use_pointtotal2	= use_point2 * draw_num;

		return MakeConfirmMessage( draw_num, use_pointtotal2 );
	}

	public void DoneCPPurchase(CPPurchaseFlowScript.RESULT result, int cp)
	{
		// Only DONE updates CP and retries the tap; any other result drops it.
		if (result == CPPurchaseFlowScript.RESULT.DONE)
		{
			ShopAppScript.m_Resource.SetCP(cp);
			CallPackWindow();
		}
	}
	
	public void CallHighLowSelect()
	{
		StartCoroutine( CoHighLowSelect() );
	}

	// セレクションフロー
	public void CallSelectPackFlow()
	{
		StartCoroutine( CoSelectPackFlow() );
	}

	// BGM音量の値を指定の値まで指定の秒数でフェードさせるコルーチン
	private IEnumerator BGMVolumeFade(float StartVol, float EndVol, float fadetime)
	{
		// Elapsed time is clamped, so the last step lands exactly on EndVol. Fading 1 to 0 over
		// 0.1 s gives volume 0.5 at 0.05 s. A fadetime of 0 or less only sets StartVol.
		float elapsedTime = 0f;
		BGMManager.SetVolume( StartVol );
		while (elapsedTime < fadetime)
		{
			elapsedTime += Time.deltaTime;
			elapsedTime = Math.Min(elapsedTime, fadetime);
			float vol = Mathf.Lerp( StartVol, EndVol, elapsedTime / fadetime );
			BGMManager.SetVolume( vol );
			yield return null;
		}
	}

	/// <summary>
	/// Returns the highest rarity among all entries, or entry 0's rarity when there is one entry.
	/// WindowThunder plays only for 2 or higher.
	/// </summary>
	private int MaxRarity()
	{
		SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;
		int iMaxRarity = 0;
		
		if ( GachaData.array.Length > 1 )
		{
			for ( int i = 0; i < GachaData.array.Length; i++ )
			{
				MonsterDataBase.Monster mns = AppGlobal.GetMonster( GachaData.array[i].monster.m_id );
				iMaxRarity = Math.Max( iMaxRarity, (int)mns.rarity );
			}
		}
		else
		{
			MonsterDataBase.Monster mns = AppGlobal.GetMonster( GachaData.array[0].monster.m_id );
			iMaxRarity = (int)mns.rarity;
		}
		return iMaxRarity;
	}

	private IEnumerator WindowThunder(int rarity)
	{
		// Follows the same user preference as the draw animations.
		if( ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag() == false)
		{
			yield break;
		}

		if (rarity >= 2)
		{
			GameObject effect = GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/Effects/eff_shp_dr_packthunder")) as GameObject;
			Vector3 lpos = Vector3.zero;
			lpos.z = -0.1f;
			effect.transform.localPosition = lpos;
			SceneManager.AppendSceneRoot(effect);
			
			ShopEffectLoopParticleScript particleEff = effect.GetComponent<ShopEffectLoopParticleScript>();
			// Waits one frame so the particle system has started before IsAlive is polled.
			yield return null;
			
			while( particleEff.IsAlive() )
			{
				yield return null;
			}	
			
			GameObject.Destroy(effect);
		}		
		
		yield break;
	}

	/// <summary>
	/// Lets each effect coroutine take its monster ids from either the exec response or the
	/// selection response.
	/// </summary>
	delegate int[] getMonsterIDArray();
	/// <summary>
	/// Returns the monster ids from the exec response, in entry order.
	/// </summary>
	private int[] GachaMonsterID()
	{
		SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;
		int[] ret = new int[GachaData.array.Length];
		for ( int i = 0; i < GachaData.array.Length; i++ )
		{
			ret[i] = GachaData.array[i].monster.m_id;
		}
		return ret;
	}
	
	private IEnumerator GachaEffectSingle(getMonsterIDArray getIDs)
	{
		
		string[]		Scenes			= new string[5] {"GachaElectric01", "GachaIce01", "GachaStone01", "GachaFire01", "GachaTornado01"};
		// The int form of Random.Range excludes its maximum, so it picks one of the five scenes,
		// index 0 to 4.
		int				index			= UnityEngine.Random.Range( 0, Scenes.Length );
		string			EffectSecneName	= Scenes[index];
		
		Application.LoadLevelAdditive( EffectSecneName );
		
		while( Application.isLoadingLevel )
		{
			yield return null;		
		}

		yield return null;
		
		// Hides the box window and the shop cameras so only the effect scene renders.
		if( m_BoxGachaWindowObj )
		{
			m_BoxGachaWindowObj.gameObject.SetActive(false);
		}
		
		if( ShopAppScript )
		{
			ShopAppScript.DisableCameras();
		}

		GameObject effectsceneroot = GameObject.Find( "/_EffectRoot");
		if( effectsceneroot != null)
		{
			GachaScenePrefabLoad rootscript = effectsceneroot.GetComponent<GachaScenePrefabLoad>();
			GachaSceneDef.CardDesc carddesc = new GachaSceneDef.CardDesc();

			// Only the first id matters, since this effect shows a single card.
			int monster_id = getIDs()[0];

			MonsterDataBase.Monster mns = AppGlobal.GetMonster( monster_id );
			carddesc.m_Rarity	= (int)mns.rarity;

			rootscript.Set( carddesc );
			
			Camera main = effectsceneroot.GetComponentInChildren<Camera>();
			if( main != null )
			{
				main.depth	= 6;
			}
			
			//エフェクト本体の最後を探索
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>(true);
			Animation MostLongestAnim = null;
			for( int i = 0; i < anim.Length; ++i)
			{
				if( anim[i].clip == null ) continue;
				
				if( MostLongestAnim == null )
				{
					MostLongestAnim = anim[i];
				}
				else
				{
					if( MostLongestAnim.clip.length < anim[i].clip.length )
					{
						MostLongestAnim = anim[i];
					}
				}
			}
			
			//最後に終わるアニメを監視
			while( ! MostLongestAnim.isPlaying )
			{
				yield return null;
			}
			
			while( MostLongestAnim.isPlaying )
			{
				if( m_bCancelEffect == true ) break;
				
				yield return null;
			}

			float time = 0;
			float WaitTime = 0.2f;
			// Holds 0.2 s, or 1.5 s for rarity 3 or higher, unless skipped.
			if(carddesc.m_Rarity >= 3)
			{
				WaitTime = 1.5f;
			}
			while( time <= WaitTime )
			{
				if( m_bCancelEffect == true ) break;
				yield return null;
				time += Time.deltaTime;
			}

			FadeManager.BlackOut(s_WhiteFade);
			yield return new WaitForSeconds(s_WhiteFade);
			// Records the black screen so the result window knows to fade back in.
			m_bInWhite = true;
			
			GameObject.Destroy(effectsceneroot);
			effectsceneroot = null;
		}
	}
	
	private IEnumerator GachaEffectMutiple(getMonsterIDArray getIDs)
	{
		
		// The chosen element is passed to GachaMultipleCard.Init together with each card's rarity.
		GachaSceneDef.Element[]	Scenes			= new GachaSceneDef.Element[5] {GachaSceneDef.Element.Electric, 
			GachaSceneDef.Element.Fire, 
			GachaSceneDef.Element.Ice, 
			GachaSceneDef.Element.Stone,
			GachaSceneDef.Element.Whirlwind};

		int								index			= UnityEngine.Random.Range( 0, Scenes.Length );
		GachaSceneDef.Element			EffectSecneElem	= Scenes[index];
		
		UnityEngine.Object				gachamulti	= ResourceManager.Load("GachaEffect/Prefabs/GachaMultiple"); 
		GameObject 						effectsceneroot = GameObject.Instantiate( gachamulti ) as GameObject;
		SceneManager.AppendSceneRoot(effectsceneroot);
		
		int[]							monsterIDs=getIDs();
		int								numCard	= monsterIDs.Length;
		GachaSceneDef.CardDesc[]		Cards	= new GachaSceneDef.CardDesc[numCard];
		
		for( int i = 0; i < numCard; i++ )
		{
			Cards[i] = new GachaSceneDef.CardDesc();

			int monster_id = monsterIDs[i];
			
			MonsterDataBase.Monster mns = AppGlobal.GetMonster( monster_id );
			Cards[i].m_Rarity	= (int)mns.rarity;
		}
		
		GachaMultipleCard scriptScene = effectsceneroot.GetComponent<GachaMultipleCard>();
		scriptScene.Init( EffectSecneElem, Cards );
		
		
		yield return null;
		
		
		if( m_BoxGachaWindowObj )
		{
			m_BoxGachaWindowObj.gameObject.SetActive(false);
		}			
		
		if( ShopAppScript )
		{
			ShopAppScript.DisableCameras();
		}
		
		if( effectsceneroot != null)
		{
			Camera main = effectsceneroot.GetComponentInChildren<Camera>();
			if( main != null )
			{
				main.depth	= 6;
			}

			//エフェクト本体の最後を探索
			Animation[] anim = effectsceneroot.GetComponentsInChildren<Animation>(true);
			Animation MostLongestAnim = null;
			for( int i = 0; i < anim.Length; ++i)
			{
				if( anim[i].clip == null ) continue;
				
				if( MostLongestAnim == null )
				{
					MostLongestAnim = anim[i];
				}
				else
				{
					if( MostLongestAnim.clip.length < anim[i].clip.length )
					{
						MostLongestAnim = anim[i];
					}
				}
			}
			
			//最後に終わるアニメを監視
			while( ! MostLongestAnim.isPlaying )
			{
				yield return null;
			}
			
			while( MostLongestAnim.isPlaying )
			{
				if( m_bCancelEffect == true ) break;
				
				yield return null;
			}

			float time = 0;
			// Holds 1.05 s after the longest animation ends, unless skipped.
			while( time <= 1.05f )
			{
				if( m_bCancelEffect == true ) break;
				yield return null;
				time += Time.deltaTime;
			}

			FadeManager.BlackOut(s_WhiteFade);
			yield return new WaitForSeconds(s_WhiteFade);
			m_bInWhite = true;
			
			GameObject.Destroy(effectsceneroot);
			effectsceneroot = null;
		}
	}
	
	private GameObject TutorialMessageWindow( GameObject windowObj)
	{
		string str = MLTable.GetString(ML_ID.SIM_SHOP_TUTORIAL_RESULT_CARD_ITEM); 
		GameObject tutorialWnd = ShopAppScript.CallPoleMessageWindow( str );
		
		// Placed at x,y 0 and 3 units lower on z than the result window.
		Vector3 pos = new Vector3(0,0,windowObj.transform.position.z - 3);
		tutorialWnd.transform.position = pos;	
		
		return tutorialWnd;
	}
	
	private void ShowTelopInterceptor(string[] telop,float time = 1.5f)
	{
		// Null or empty arrays push nothing. Otherwise each line has its newlines processed and is
		// pushed for the given time.
		if( telop == null || telop.Length <= 0 )
		{
			return;
		}
			
		for(int i = 0; i < telop.Length; i++)
		{
			string	command_line = HTMLUtility.ProcessNewLine(telop[i]);
			InformationBarGlobalScript.pushMessage(command_line, time);
		}
	}
	
	//リソースの更新
	private void UpdateResource( SIM_ShopPackGachaExec GachaData )
	{
		//PlayerDataを更新
		ShopAppScript.m_Resource.Resource	= GachaData.resource;
		
		// The exec version also refreshes the monster counts and their labels; the selection
		// version below only updates resources and buttons.
		m_MonsterNow = GachaData.monster_now;
		m_MonsterMax = GachaData.monster_max;

		if( OwnMonster )
		{
			OwnMonster.Text = m_MonsterNow.ToString();
		}
		if( MaxMonster )
		{
			MaxMonster.Text = m_MonsterMax.ToString();
		}
		
		PackBuyButtons.SetGachaResponse(ConfirmType,GachaData);
	}

	private void UpdateResource( SIM_ShopPackGachaSelectionExec GachaData )
	{
		//PlayerDataを更新
		ShopAppScript.m_Resource.Resource	= GachaData.resource;
		
		PackBuyButtons.SetGachaResponse(ConfirmType,GachaData);
	}
		
	
	// コルーチンを利用してカードガチャ処理を実行する
	private IEnumerator CoFlowCardDraw(string WndMessage)
	{
		// カードガチャ確認画面
		GameObject	WindowRootObj = ShopAppScript.CallPoleConfirmWindow(WndMessage);
		// The normal draw flow: one confirm, then repeated exec rounds. The boss branch uses the
		// interceptor window, otherwise a single- or multi-card result is shown. REPEAT sends
		// again without a confirm; other statuses reload, sell or change screen.
		if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
		{
			GenericWindow wnd = WindowRootObj.GetComponentInChildren<GenericWindow>();
			wnd.SetTutorialArrow(GenericWindow.SE_KIND.BTN_1);
		}
		PoleGenericWindowScript window = WindowRootObj.GetComponent<PoleGenericWindowScript>();
		while( window.Status == PoleGenericWindowScript.STATUS.NONE )
		{	
			yield return null;
		}
		PoleGenericWindowScript.STATUS ret = window.Status;
		if( ret != PoleGenericWindowScript.STATUS.OK )
		{
			if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK || 
				TutorialStep == TUTORIAL_STEP.PUSH_DRAW_BUTTON )
			{
				TutorialStep = TUTORIAL_STEP.PUSH_DRAW_BUTTON;
				PackBuyButtons.ShowTutorialArrow();
			}
			GameObject.Destroy( WindowRootObj );
			yield break;
		}
		
		if( TutorialStep == TUTORIAL_STEP.PUSH_CONFIRM_OK )
		{
			TutorialStep = TUTORIAL_STEP.SHOW_MESSAGE;
		}

		// リピートのためループ
		bool repeat = true;
		while( repeat )
		{
			// Re-initialised every round, so REPEAT draws the same pack and button again.
			NetRequestPackExec.Init( CurrentPack.pack.id, ConfirmIndex, 0 );
			yield return StartCoroutine(ShopAppScript.m_NetAccess.Access(NetRequestPackExec));
			if( NetRequestPackExec.IsError() )
			{
				if( WindowRootObj != null )
				{
					GameObject.Destroy( WindowRootObj );
					WindowRootObj = null;
				}
				
				Restart();
				yield break;
			}		
			
	        SIM_ShopPackGachaExec GachaData = NetRequestPackExec.ResponseData.data;
			
			CancelButtonBegin();				//演出中に止めるボタン有効化！
			
			// カードガチャ確認画面を消す
			if( WindowRootObj != null )
			{
				yield return StartCoroutine(WindowThunder(MaxRarity()));
				GameObject.Destroy( WindowRootObj );
				WindowRootObj = null;
			}
			
			// 演出しない設定の場合は飛ばす
			if ( ServerComWork.UserPrefs.GetCardPackDrawAnimPlayFlag() == true)
			{
				StartCoroutine( BGMVolumeFade(1, 0, s_BGMFade) );
				{
					if( GachaData.array.Length <= 1 )
					{
						yield return StartCoroutine( GachaEffectSingle( GachaMonsterID ) );
					}
					else
					{
						yield return StartCoroutine( GachaEffectMutiple( GachaMonsterID ) );
					}

					////////
					if( ShopAppScript )
					{
						ShopAppScript.RestoreCameras();
					}
				}
				BGMManager.Stop();
				BGMManager.Play( BGMManager.RequestID.BGM_010 );
			}
			else
			{
				yield return null;
			}
			
			
	        UpdateResource( GachaData );
			
			
			// カード以外の場合
			if( GachaData.array[0].prize_type != 100 /*カード以外*/ )
			{
				CancelButtonActivate( false );				//演出中に止めるボタン無効化...
				Restart();
				yield break;
			}
			
			ShopPackCardWindowScript.ButtonState	Repeatable;

			// Repeat is offered only while the response reports at least one more draw available.
			if( GachaData.next_multi_num >= 1 )
			{
				Repeatable	= ShopPackCardWindowScript.ButtonState.NORMAL;
			}
			else
			{
				Repeatable	= ShopPackCardWindowScript.ButtonState.DISABLE;
			}

			ShopPackCardWindowScript.ButtonState	ToDungeon	;
			if ( CurrentPack.IsDungeonPack() )
			{
				ToDungeon	= ShopPackCardWindowScript.ButtonState.NORMAL;
			}
			else
			{
				ToDungeon	= ShopPackCardWindowScript.ButtonState.HIDE;
			}

			
			if( GachaData.arithmetic != null )
			{
				ShowTelopInterceptor( GachaData.arithmetic.telop, 2.5f );
			}
			
			
			// A boss result replaces the usual card window. Its REPEAT loops, RANKING changes
			// screen, and OK or any other status reloads.
			if( GachaData.boss != null )
			{
				GameObject windowObj = ShopAppScript.CallInterceptorWindow();
				ShopPackInterceptorWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackInterceptorWindowScript>(); 
				windowScript.SetInitData( GachaData, Repeatable == ShopPackCardWindowScript.ButtonState.NORMAL );
				
				yield return null;
				
				if( m_bInWhite == true )
				{
					m_bInWhite = false;
					FadeManager.BlackIn(s_WhiteFade);
					yield return new WaitForSeconds(s_WhiteFade);
				}
				CancelButtonActivate( false );

				ShowTelopInterceptor( GachaData.boss.telop, 2.5f );
				ShowTelopInterceptor( GachaData.telop, 1.5f );

				while( windowScript.Status == ShopPackInterceptorWindowScript.STATUS.NONE )
				{
					yield return null;
				}
				
				ShopPackInterceptorWindowScript.STATUS retcard = windowScript.Status;	

				yield return new WaitForSeconds(0.25f);
				
				GameObject.DestroyObject(windowObj);

				switch( retcard )
				{
				case ShopPackInterceptorWindowScript.STATUS.OK:
				default:
							
						repeat = false;
						Restart();
						break;
				case ShopPackInterceptorWindowScript.STATUS.REPEAT:
						repeat = true;
						break;
				case ShopPackInterceptorWindowScript.STATUS.RANKING:
						repeat = false;
						ToRanking();
						break;
						
				}
			}
			else
			if ( GachaData.array.Length <= 1 )
			{
				SIM_ShopPackGachaExec.Array element = GachaData.array[0];
			
				ShopPackCardWindowScript.ButtonState	Sellable	;
				// add_u_id 0 disables the sell button.
				if( element.add_u_id != 0 )
				{
					Sellable	= ShopPackCardWindowScript.ButtonState.NORMAL;			
				}
				else
				{
					Sellable	= ShopPackCardWindowScript.ButtonState.DISABLE;			
				}
			
		
				GameObject windowObj = ShopAppScript.CallCardWindow();
			
				windowObj.transform.localPosition = Vector3.zero;
				ShopPackCardWindowScript windowScript = windowObj.GetComponent<ShopPackCardWindowScript>();		
			
				windowScript.SetInitData( element.monster, Repeatable, Sellable, ToDungeon );	

				// リザルト画面に移行するタイミングでUIを操作させないための処理	
				if ((bool)UIManager.instance) UIManager.instance.LockInput();

				yield return null;
			
				if( m_bInWhite == true )
				{
					m_bInWhite = false;
					FadeManager.BlackIn(s_WhiteFade);
					yield return new WaitForSeconds(s_WhiteFade);
				}

				MonsterDataBase.Monster mns = AppGlobal.GetMonster( element.monster.m_id );
				switch( mns.rarity )
				{
					case 3:
					case 4:
						yield return new WaitForSeconds(3.8f);
						LormeniaNoahHandler.GetInstance().Review();
						BundleInfo.PostReviewGooglePlay(3);
						yield return new WaitForSeconds(1.0f);
						break;
				}

				if ((bool)UIManager.instance) UIManager.instance.UnlockInput();

				CancelButtonActivate( false );

				if( TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE )
				{
					yield return new WaitForSeconds(1f);
					GameObject tutorialWnd = TutorialMessageWindow(windowObj);
					PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
					while( tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE )
					{	
						yield return null;
					}
		
					GameObject.Destroy( tutorialWnd );
					TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
				}

				if( TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK )
				{
					windowScript.SetTutorialArrow();
					TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
				}

				ShowTelopInterceptor( GachaData.telop, 1.5f );

				while( windowScript.Status == ShopPackCardWindowScript.STATUS.NONE )
				{
					yield return null;
				}
				
				ShopPackCardWindowScript.STATUS retcard = windowScript.Status;
				
				yield return new WaitForSeconds(0.25f);
				windowScript.Close();
			
				GameObject.DestroyObject(windowObj);
				
				// SELL goes through the sub-window route in ToCardSell; DUNGEON moves to the
				// action screen without reloading the list.
				switch( retcard )
				{
				case ShopPackCardWindowScript.STATUS.OK:
				default:
					repeat = false;
					Restart();
					break;
				case ShopPackCardWindowScript.STATUS.REPEAT:
					repeat = true;
					break;
				case ShopPackCardWindowScript.STATUS.SELL:
					repeat = false;
					ToCardSell();
					break;				
				case ShopPackCardWindowScript.STATUS.DUNGEON:
					repeat = false;
					ToAction();
					break;					
				}
				
			}
			else
			{
				
				GameObject windowObj = ShopAppScript.CallMultiCardWindow();
				ShopPackMultipleCardWindowScript windowScript = windowObj.GetComponentInChildren<ShopPackMultipleCardWindowScript>();		
				
				windowScript.SetInitData( CurrentPack.pack.name, GachaData, Repeatable == ShopPackCardWindowScript.ButtonState.NORMAL, ToDungeon == ShopPackCardWindowScript.ButtonState.NORMAL);	
				
				yield return null;
				
				if( m_bInWhite == true )
				{
					m_bInWhite = false;
					FadeManager.BlackIn(s_WhiteFade);
					yield return new WaitForSeconds(s_WhiteFade);
				}
				CancelButtonActivate( false );
				
				if( TutorialStep == TUTORIAL_STEP.SHOW_MESSAGE )
				{
					yield return new WaitForSeconds(1f);
					GameObject tutorialWnd = TutorialMessageWindow(windowObj);
					PoleGenericWindowScript tutorialWindow = tutorialWnd.GetComponent<PoleGenericWindowScript>();
					while( tutorialWindow.Status == PoleGenericWindowScript.STATUS.NONE )
					{	
						yield return null;
					}

					GameObject.Destroy( tutorialWnd );
					TutorialStep = TUTORIAL_STEP.PUSH_CARD_OK;
				}

				if( TutorialStep == TUTORIAL_STEP.PUSH_CARD_OK )
				{
					windowScript.SetTutorialArrow();
					TutorialStep = TUTORIAL_STEP.RETURN_TO_CITY;
				}

				ShowTelopInterceptor( GachaData.telop, 1.5f );

				while( windowScript.Status == ShopPackMultipleCardWindowScript.STATUS.NONE )
				{
					yield return null;
				}
				
				ShopPackMultipleCardWindowScript.STATUS retcard = windowScript.Status;	

				yield return new WaitForSeconds(0.25f);
				
				GameObject.DestroyObject(windowObj);
				
				switch( retcard )
				{
				case ShopPackMultipleCardWindowScript.STATUS.OK:
				default:
					repeat = false;
					Restart();
					break;
				case ShopPackMultipleCardWindowScript.STATUS.REPEAT:
					repeat = true;
					break;
				case ShopPackMultipleCardWindowScript.STATUS.DUNGEON:
					repeat = false;
					ToAction();					
					break;					
				}
			}
		}

		// Reached only when the loop ends without an early yield break.
		if( TutorialStep == TUTORIAL_STEP.RETURN_TO_CITY )
		{
			m_MenuBtn.SetTutorialArrow();	
			TutorialStep = TUTORIAL_STEP.END;
		}

		CancelButtonActivate( false );
	}

	// コルーチンを利用してカードガチャ確認処理をトリガーを守りながら実行する
	private IEnumerator CoFlowCardDrawMng(string WndMessage)
	{
		// Ignores further taps while a draw flow is running, and clears the guard when the flow
		// ends.
		if (m_CardDrawStarted == true) yield break;
		m_CardDrawStarted = true;

		yield return StartCoroutine( CoFlowCardDraw(WndMessage) );

		m_CardDrawStarted = false;
		
		yield break;
	}

	// 確認画面を表示する
	private void CallCardFlow(string WndMessage)
	{
		StartCoroutine( CoFlowCardDrawMng(WndMessage) );
	}

	public void ToCardSell()
	{
		// Set before the window opens so its delegates reach CSubSellConfirm.
		CurrentSub = SubSellConfirm;

		string MonsName = Report.GetMonsterName(NetRequestPackExec.ResponseData.data.array[0].monster);
		
		string str = MLTable.GetString(ML_ID.SIM_COLLECTION_SELL_CONFIRM);
		string WndMessage = str;
		WndMessage = WndMessage.Replace("[MONSTER_01]",MonsName);
		WndMessage = WndMessage.Replace("[VALUE_01]",10.ToString());
		SubSellConfirm.Call(this,WndMessage);
	}

    private void SellCard()
	{
		// Only card prizes send a delete; any other prize type just reloads.
		if ( NetRequestPackExec.ResponseData.data.array[0].prize_type == 100 )
		{
	        NetRequestDelete.Init( NetRequestPackExec.ResponseData.data.array[0].add_u_id );
	        ShopAppScript.m_NetAccess.ProcessNetAccess(NetRequestDelete, DoneSellCard);
		}
		else
		{
			Restart();
		}
    }

    private void DoneSellCard()
    {
        // Reloads after success or failure, and shows the refund message only on success.
        if (NetRequestDelete.IsError())
        {
            Restart();
        }
        else
        {
			string MonsName = Report.GetMonsterName(NetRequestPackExec.ResponseData.data.array[0].monster);
		
			string str3 = MLTable.GetString(ML_ID.SIM_COLLECTION_RETURN_CP_OK);
			string strMessage3 = str3;
			strMessage3 = strMessage3.Replace("[MONSTER_01]",MonsName);
			strMessage3 = strMessage3.Replace("[VALUE_01]",10.ToString());
			
			InformationBarGlobalScript.pushMessage(strMessage3, 1.5f);
		
			Restart();
        }
    }

	// ・アクション画面に移行.
    private void ToAction()
    {
		// InitPacks reads and clears this value to select the same pack when the shop reopens.
		AppGlobal.ShopActDungeon = CurrentPack.pack.id;
        ShopAppScript.ToAction();
    }

    private void ToRanking()
    {
        ShopAppScript.ToRanking();
    }

	// ・コレクション画面に移行.
	private void TapCollection(  )
	{
		ShopAppScript.ToCollection();
	}
	
	// ・ガチャ履歴の表示
	private void TapPackHistory()
	{
		ShopAppScript.CallHistoryWindow();
	}
	
	public void ButtonsHide()
	{
		CollectionButton.gameObject.SetActive(false);
		PackHistoryButton.gameObject.SetActive(false);
	}

	// ボタンのアクティブ状態を切り替える
	public void Activate(bool bActive)
	{
		// Activating reloads the list and hides the skip button; deactivating only hides the two
		// buttons.
		CollectionButton.gameObject.SetActive(bActive);
		PackHistoryButton.gameObject.SetActive(bActive);
		if (bActive )
		{
			Restart();
			m_BtnCancel.gameObject.SetActive(false);
		}
		else
		{
			// アプリケーションを非アクティブしてる場合は、リストを再取得しない
		}
	}
	
	// タップしたら演出飛ばし
	private void TapCancel()
	{
		m_bCancelEffect = true;
	}	


	// BOX
	public void OnTappedBox(ShopPackData pack)
	{
		StartCoroutine( CoFlowBoxGachaMng(pack) );
	}

	
	/// <summary>
	/// Compares the type, card count and button name of each of the three buttons, returning true
	/// on the first difference.
	/// </summary>
	private bool ShowButtonChanged(SIM_ShopPack before, SIM_ShopPack next)
	{
		if( before.g1_type != next.g1_type )
		{
			return true;
		}

		if( before.g2_type != next.g2_type )
		{
			return true;
		}

		if( before.g3_type != next.g3_type )
		{
			return true;
		}

		if( before.g1_card_num != next.g1_card_num )
		{
			return true;
		}

		if( before.g2_card_num != next.g2_card_num )
		{
			return true;
		}

		if( before.g3_card_num != next.g3_card_num )
		{
			return true;
		}

		if( before.g1_button_name != next.g1_button_name )
		{
			return true;
		}

		if( before.g2_button_name != next.g2_button_name )
		{
			return true;
		}

		if( before.g3_button_name != next.g3_button_name )
		{
			return true;
		}

		return false;
	}

	private bool ShowButtonChanged(Shop.CNetBoxListRequest before, Shop.CNetBoxListRequest next)
	{
		// Without both responses no change is reported.
		if( before == null || next == null )
		{
			return false;
		}

		return ShowButtonChanged( before.ResponseData.data.packs[0],
								 next.ResponseData.data.packs[0] );
	}

	private string ButtonChangeMessage(SIM_ShopPack before, SIM_ShopPack next)
	{
		string	message = MLTable.GetString(ML_ID.SIM_SHOP_MESSAGE_061);
		message+= "\n\n\n";

		// A button present before and after adds a "before → after" line. A newly added button
		// uses template 064, while a removed button adds nothing.
		for( int i = 0; i < 3;i++ )
		{
			int before_type = GetButtonType(before,i);
			int next_type = GetButtonType(next,i);

			if( before_type != CPUtil.TICKET_TYPE.NONE &&
			   next_type != CPUtil.TICKET_TYPE.NONE)
			{
				message += ButtonNumAndName( before, i );
				message += " " + MLTable.GetString(ML_ID.COMMON_ARROW) + " ";
				message += ButtonNumAndName( next, i );
				message += "\n";
			}
			else if( before_type == CPUtil.TICKET_TYPE.NONE &&
			   next_type != CPUtil.TICKET_TYPE.NONE)
			{
				string str1 = MLTable.GetString(ML_ID.SIM_SHOP_MESSAGE_064);
				str1 = str1.Replace("[VALUE_01]",GetDrawCardNum( next, i ));
				str1 = str1.Replace("[VALUE_02]",GetButtonName( next, i ));
				message += str1;
			}
		}

		return message;
	}

	private string ButtonChangeMessage(Shop.CNetBoxListRequest before, Shop.CNetBoxListRequest next)
	{
		if( before == null || next == null )
		{
			return string.Empty;
		}
		
		return ButtonChangeMessage( before.ResponseData.data.packs[0],
								   next.ResponseData.data.packs[0] );
	}

	/// <summary>
	/// An index outside 0 to 2 falls to the default case and returns the first button's type; the
	/// two helpers below do the same.
	/// </summary>
	private int GetButtonType(SIM_ShopPack pack,int index)
	{
		switch( index )
		{
		default:
		case 0:
			return pack.g1_type;
		case 1:
			return pack.g2_type;
		case 2:
			return pack.g3_type;
		}
	}

	private string GetDrawCardNum(SIM_ShopPack pack,int index)
	{
		switch( index )
		{
		default:
		case 0:
			return pack.g1_card_num.ToString();
		case 1:
			return pack.g2_card_num.ToString();
		case 2:
			return pack.g3_card_num.ToString();
		}
	}

	private string GetButtonName(SIM_ShopPack pack,int index)
	{
		switch( index )
		{
		default:
		case 0:
			return pack.g1_button_name;
		case 1:
			return pack.g2_button_name;
		case 2:
			return pack.g3_button_name;
		}
	}

	private string ButtonNumAndName(SIM_ShopPack pack,int index)
	{
		string cardnum = GetDrawCardNum(pack,index);
		string name = GetButtonName(pack,index);
		
		// The template's [VALUE_01] takes the card count, then a space and the button name are
		// appended.
		string str = MLTable.GetString(ML_ID.SIM_SHOP_COLLEDCTION); 
		
		str = str.Replace("[VALUE_01]",cardnum);
		str += " ";
		str += name;
		
		return str;
	}

	/// <summary>
	/// The default offset of -1 applies when no offset is passed, while the box window passes 1.
	/// </summary>
	private void WindowOffsetZ(GameObject obj,float offsetz = -1)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.z += offsetz;
		obj.transform.localPosition = pos;
	}
	public void TapRate()
	{
		if( ShopAppScript && CurrentPack != null )
		{
			ShopAppScript.CallRateWindow( CurrentPack );
		}
	}
	
	/// <summary>
	/// Same rule as MaxRarity, applied to the selection response.
	/// </summary>
	private int MaxRaritySelection()
	{
		SIM_ShopPackGachaSelectionExec	GachaData	= NetRequestPackSelectionExec.ResponseData.data;
		int iMaxRarity = 0;
		
		if ( GachaData.array.Length > 1 )
		{
			for ( int i = 0; i < GachaData.array.Length; i++ )
			{
				MonsterDataBase.Monster mns = AppGlobal.GetMonster( GachaData.array[i].monster.m_id );
				iMaxRarity = Math.Max( iMaxRarity, (int)mns.rarity );
			}
		}
		else
		{
			MonsterDataBase.Monster mns = AppGlobal.GetMonster( GachaData.array[0].monster.m_id );
			iMaxRarity = (int)mns.rarity;
		}
		return iMaxRarity;
	}

	/// <summary>
	/// Monster ids from the selection response, in entry order.
	/// </summary>
	private int[] GachaMonsterIDSelection()
	{
		SIM_ShopPackGachaSelectionExec	GachaData	= NetRequestPackSelectionExec.ResponseData.data;

		int[] ret = new int[GachaData.array.Length];
		for ( int i = 0; i < GachaData.array.Length; i++ )
		{
			ret[i] = GachaData.array[i].monster.m_id;
		}
		return ret;
	}

	public bool IsTutorial()
	{
		// The tutorial is active only when the pack-list response reports the treasure mode.
		if( NetRequestPacks != null )
		{
			if( NetRequestPacks.ResponseData.data.tutorial_mode	== TUT_MODE_LIST.TUT_MODE_TREASURE )
			{
				return true;
			}
		}
		return false;
	}
	
}
