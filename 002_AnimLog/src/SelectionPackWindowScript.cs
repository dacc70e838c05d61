/*
 * Lets the player choose which of the listed prizes to keep. One of the SetInitData overloads must
 * run first, because it fills m_GachaData, and the button rules and coroutines all read it. The
 * list script reports each card toggle through CardChecked, which re-evaluates the OK and Retry
 * buttons. OK and Retry each open a confirm window, may detour into a CP purchase, and then set
 * Status to OK or RETRY for the caller to poll. Awake and OnDestroy push and pop a back-key level
 * with force-quit enabled while the window exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shop;

[AddComponentMenu("")]
public class SelectionPackWindowScript : MonoBehaviour
{
	// Exposed
	public SimpleSpriteSystemFont m_TextInformation;
	public SpriteText             m_TextCP;
	public UIButton               m_ButtonOK;
	public UIButton               m_ButtonRetry;
	public UIButton               m_DropRateButton;
	
	public SelectionPackWindowListScript m_ListScript;
	
	public ShopNetAccessScript			 m_NetAccess;

	protected SIM_ShopPackGachaSelectionExec m_GachaData;

	public GameObject             m_CpPurchaseFlowPrefab;
	
	#region [Status]
	public enum STATUS
	{
		NONE,
		// 次へ
		OK,
		// リトライ
		RETRY,
	};
	
	// The window's step, read from Status: INIT until the player has chosen.
	public static class STEP
	{
		public const STATUS INIT = STATUS.NONE;
	}
	
	/// <summary>
	/// Stays NONE while the player is choosing, after a cancel, after a CP purchase detour, and
	/// after a failed request.
	/// </summary>
	protected STATUS m_Status;
	
	public STATUS Status
	{
		get { return m_Status; }
	}
	
	protected SIM_ResourceData m_Resource;
	public SIM_ResourceData Resource
	{
		get { return m_Resource; }
	}
	#endregion
	
	protected SIM_ShopPack 						m_Pack;
	
	protected Shop.CNetPackSelectionRecieveRequest	NetRequestPackSelectionRecieve = new Shop.CNetPackSelectionRecieveRequest();

	#region [MethodsSub]	
	public int[] GetHoldIndexes()
	{
		return m_ListScript.GetHoldIndexes();
	}
	
	/// <summary>
	/// Returns null until a successful receive request has filled the response data.
	/// </summary>
	public string[] Telop
	{
		get
		{
			if ( NetRequestPackSelectionRecieve.ResponseData.data == null) { return null; }
			return NetRequestPackSelectionRecieve.ResponseData.data.telop;
		}
	}

	/// <summary>
	/// Builds exec data from a city selection with zero retries and zero retry cost.
	/// ChangedCardStatus therefore never enables Retry here. m_Pack is not set, so TapRate does
	/// nothing.
	/// </summary>
	public void SetInitData( SIM_CitySelection data, SIM_ResourceData resource )
	{
		// コンティニューのときはまだデータを送ってないので表示をずらす
		m_NetAccess.SetBlockPosition( new Vector3( 0f, 0f, -9.9f ) );

		// リトライボタン
		m_ButtonRetry.gameObject.SetActive( false );

		// ドロップ率
		m_DropRateButton.gameObject.SetActive( false );

		// データ作成
		SIM_ShopPackGachaSelectionExec tempData = new SIM_ShopPackGachaSelectionExec();
		tempData.hold_num		= data.hold_num;
		tempData.hold_cp		= data.hold_cp;
		tempData.remain_retry_num = 0;
		tempData.resource		= resource;
		tempData.retry_cp		= 0;
		tempData.array 			= new SIM_ShopPackGachaSelectionExec.Array[data.array.Length];
		for ( int i=0; i<data.array.Length; i++ ) {
			tempData.array[i]             = new SIM_ShopPackGachaSelectionExec.Array();
			tempData.array[i].prize_type  = data.array[i].prize_type;
			tempData.array[i].prize_id    = data.array[i].prize_id;
			tempData.array[i].monster     = data.array[i].monster;
			tempData.array[i].is_hold     = data.array[i].is_hold;
		}

		string Information = MLTable.GetString( 2259 );
		Information = Information.Replace( "[VALUE_01]",  tempData.hold_num.ToString());
		InitData( Information, tempData);
	}


	// 継続の場合Method
	public void SetInitData( SIM_ShopPackGachaSelectionExec GachaData, SIM_ShopPack pack  )
	{
		string Information = MLTable.GetString( 2258 );
		Information = Information.Replace( "[VALUE_01]", GachaData.hold_num.ToString() );

		m_Pack = pack;

		// ドロップ率
		m_DropRateButton.gameObject.SetActive( pack.is_rate_view != 0 );

		InitData( Information, GachaData );
	}


	public void InitData( string information, SIM_ShopPackGachaSelectionExec GachaData )
	{
		m_GachaData = GachaData;

		m_Resource = GachaData.resource;

		m_TextInformation.m_Text = information;
		m_TextInformation.SetText();
		m_TextCP.Text = m_Resource.cp.ToString();

		// Hands CardChecked to the list so each card toggle comes back here. The following
		// ChangedCardStatus sets the initial button state.
		m_ListScript.SetInitData( m_GachaData, CardChecked);

		ChangedCardStatus();
	}

	#endregion
	
	#region [MonoBehaviors]
	void Awake()
	{
		// 状況を戻す。
		m_Status = STATUS.NONE;

		// Paired with the calls in OnDestroy, so the back-key level and force-quit last only as
		// long as this window.
		QuitManager.PushBackDelegate();
		QuitManager.SetForceQuit( true );
	}

	void OnDestroy()
	{
		QuitManager.SetForceQuit( false );
		QuitManager.PopBackDelegate();
	}
	#endregion
	
	#region [ButtonCallback]
	private void TapOK()
	{
		StartCoroutine( CoRecieveMng() );
	}
	
	private void TapRetry()
	{
		StartCoroutine( CoRetryMng() );
	}

	public void SetTutorialArrow()
	{
		// The arrow is parented to the OK button, raised by half the button's height, and moved
		// 0.1 toward the camera so it draws in front.
		GameObject tutorialArrow = Instantiate( ResourceManager.Load( "SIM/UI/TutorialArrow" ) ) as GameObject;
		tutorialArrow.transform.parent = m_ButtonOK.transform;
		Vector3 pos = new Vector3();
		pos.y = m_ButtonOK.height / 2f;
		pos.z = -0.1f;
		tutorialArrow.transform.localPosition = pos;
	}
	#endregion
	
	#region [MethodsCallback]
	#region [ReceiveData]
	IEnumerator CoRecieveMng()
	{
		// The flag keeps repeated OK taps from starting a second confirm flow while one is
		// running.
		if ( bCoRecieveRunning ) { yield break; }

		bCoRecieveRunning = true;
		yield return StartCoroutine( CoRecieve() );
		bCoRecieveRunning = false;
	}

	IEnumerator CoRecieve()
	{
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindow" ) ) as GameObject;
		obj.transform.parent	= transform;
		obj.transform.localPosition = new Vector3( 0f, 0f, -2f );
		SelectionPackConfirmWindowScript controller = obj.GetComponent<SelectionPackConfirmWindowScript>();
		
		// リスト数格納
		int listNum  = m_ListScript.GetHoldCount();
		
		// メッセージ取得
		int calcCp = 0;
		string message;
		// Extra kept cards cost hold_cp each. For example, with hold_num 3, 5 cards held and
		// hold_cp 100, overNum is 2 and calcCp is 200. At or under the limit, calcCp stays 0.
		if ( listNum > m_GachaData.hold_num ) {
			
			int overNum = listNum - m_GachaData.hold_num;
			calcCp      = overNum * m_GachaData.hold_cp;

			message = MLTable.GetString( 653 );
			message = message.Replace( "[VALUE_01]",  overNum.ToString() );
			message = message.Replace( "[VALUE_02]",  calcCp.ToString() );
		} else {
			message = MLTable.GetString( 652 );
		}
		
		// 選択されている名称取得
		string[] names          = m_ListScript.GetHoldNames();
		controller.SetInitData( message, names, m_Resource.cp );

		// Polls each frame until the confirm window reports a button.
		while(controller.Status == SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		SelectionPackConfirmWindowScript.STATUS tempStatus = controller.Status;

		// ウィンドウを消す
		Destroy( controller.gameObject );
		
		switch( tempStatus )
		{
		case SelectionPackConfirmWindowScript.STATUS.OK:
			break;
			
		case SelectionPackConfirmWindowScript.STATUS.CANCEL:
		default:
			// Any result other than OK leaves everything unchanged, so the player can keep
			// choosing.
			yield break;
		}
		
		// 足りない分の表示、もしくはそのまま通信
		if ( m_Resource.cp < calcCp ) {
			// CP購入
			yield return StartCoroutine( CPPurchaseFlow( m_Resource.cp ) );
			// After buying CP the flow ends without sending anything, so the player must tap OK
			// again to submit.
			yield break;
		}
		
		// MonsterIdリストを取得して送信
		int[] idList = GetHoldIndexes();
		NetRequestPackSelectionRecieve.Init( idList );
		yield return StartCoroutine( m_NetAccess.Access( NetRequestPackSelectionRecieve ) );

		// On error, Status stays NONE and the selection remains editable.
		if ( NetRequestPackSelectionRecieve.IsError() )
		{
			yield break;
		}
		
		// 終わり
		m_ListScript.Done = true;

		// The server's resource replaces the local copy before Status flips to OK, so a caller
		// that reads Resource once Status is OK sees the updated values.
		m_Resource = NetRequestPackSelectionRecieve.ResponseData.data.resource;

		m_Status = STATUS.OK;

	}

	#endregion
	
	#region [RetryData]
	IEnumerator CoRetryMng()
	{
		if ( bCoRetryRunning ) { yield break; }

		bCoRetryRunning = true;
		yield return StartCoroutine( CoRetry() );
		bCoRetryRunning = false;
	}

	IEnumerator CoRetry()
	{
		// リスト数格納
		int listNum  = m_ListScript.GetHoldCount();
		
		GameObject obj;	
		SelectionPackConfirmWindowScript controller; 

		// メッセージ取得
		string message;
		// With cards held, the window lists their names. With none held, the smaller "S" window is
		// used without names.
		if ( listNum > 0 ) {
			// オブジェクト生成
			obj = Instantiate( ResourceManager.Load( "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindow" ) ) as GameObject;
			controller = obj.GetComponent<SelectionPackConfirmWindowScript>();
			
			// Counts the cards not held. For example, 5 cards with 2 held gives 3.
			int overNum = m_GachaData.array.Length - listNum;

			message = MLTable.GetString( 650 );
			message = message.Replace( "[VALUE_01]", overNum.ToString() );
			message = message.Replace( "[VALUE_02]", m_GachaData.retry_cp.ToString() );
			message = message.Replace( "[VALUE_03]",  listNum.ToString() );
			message = message.Replace( "[VALUE_04]", m_GachaData.remain_retry_num.ToString() );

			controller.SetInitData( message, m_ListScript.GetHoldNames(), m_Resource.cp );

		} else {
			// オブジェクト生成
			obj = Instantiate( ResourceManager.Load( "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindowS" ) ) as GameObject;
			controller = obj.GetComponent<SelectionPackConfirmWindowScript>();

			message = MLTable.GetString( 649 );
			message = message.Replace( "[VALUE_01]", m_GachaData.retry_cp.ToString() );
			message = message.Replace( "[VALUE_02]", listNum.ToString() );
			message = message.Replace( "[VALUE_03]",  m_GachaData.remain_retry_num.ToString() );

			controller.SetInitData( message, m_Resource.cp );
		}
		// オブジェクト生成
		obj.transform.parent	= transform;
		obj.transform.localPosition = new Vector3( 0f, 0f, -2f );

		while( controller.Status == SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			yield return null;
		}
		
		SelectionPackConfirmWindowScript.STATUS tempStatus = controller.Status;

		// ウィンドウを消す
		Destroy( controller.gameObject );
		
		switch( tempStatus )
		{
		case SelectionPackConfirmWindowScript.STATUS.OK:
			break;
			
		case SelectionPackConfirmWindowScript.STATUS.CANCEL:
		default:
			yield break;
		}
		
		// 足りない分の表示、もしくはそのまま通信
		if ( m_Resource.cp < m_GachaData.retry_cp ) {
			// CP購入
			yield return StartCoroutine( CPPurchaseFlow( m_Resource.cp ) );
			// As with OK, running short of CP ends the flow after the purchase, and Retry must be
			// tapped again.
			yield break;
		}
		
		// リトライ
		m_ListScript.Done      = true;
		// No request is sent here; this only marks the list done and reports RETRY.
		m_Status = STATUS.RETRY;

	}

	#endregion

	// Cardの状況を確認
	int ChangedCardStatus()
	{
		int holdCount = m_ListScript.GetHoldCount();

		// OKボタンの制御
		m_ButtonOK.controlIsEnabled = ( holdCount >= m_GachaData.hold_num );
		
		// リトライボタン制御
		m_ButtonRetry.controlIsEnabled = ( ( m_GachaData.remain_retry_num > 0 ) &&
			( holdCount < m_GachaData.array.Length ) );

		return holdCount;
	}

	// CardがチェックされたらコールバックされるDelegate
	void CardChecked( SelectionPackCardScript card )
	{
		int holdCount = ChangedCardStatus();

		// kept数オーバーなら確認して行く
		if ( ( true == card.Hold ) &&
			( holdCount > m_GachaData.hold_num ) )
		{
			StartCoroutine( CoConfirmHoldOverMng( card ) );
		}
	}

	IEnumerator CoConfirmHoldOverMng( SelectionPackCardScript card )
	{
		// While one over-limit confirmation is open, a further over-limit hold skips the prompt,
		// and that card stays held.
		if ( bCoConfirmHoldOverRunning ) { yield break; }

		bCoConfirmHoldOverRunning = true;
		yield return StartCoroutine( CoConfirmHoldOver( card ) );
		bCoConfirmHoldOverRunning = false;
	}

	IEnumerator CoConfirmHoldOver( SelectionPackCardScript card )
	{
		GameObject obj = Instantiate( ResourceManager.Load( "SIM/SelectionPack/Prefabs/SelectionPackConfirmWindowM" ) ) as GameObject;
		obj.transform.parent	= transform;
		obj.transform.localPosition = new Vector3( 0f, 0f, -2f );

		SelectionPackConfirmWindowScript controller = obj.GetComponent<SelectionPackConfirmWindowScript>();
		
		string message;
		message = MLTable.GetString( 651 );
		message = message.Replace( "[VALUE_01]",  m_GachaData.hold_cp.ToString() );

		controller.SetInitData( message, m_Resource.cp );

		while(controller.Status == SelectionPackConfirmWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		SelectionPackConfirmWindowScript.STATUS tempStatus = controller.Status;

		// ウィンドウを消す
		Destroy( controller.gameObject );
		
		switch( tempStatus )
		{
		case SelectionPackConfirmWindowScript.STATUS.OK:
			break;
			
		case SelectionPackConfirmWindowScript.STATUS.CANCEL:
		default:
			// Any answer other than OK releases the card that went over the limit.
			card.Check(false);
			break;
		}		
	}

	// Resource購入フロー
	IEnumerator CPPurchaseFlow( int currentCP )
	{
		// オブジェクト生成
		GameObject createdPurchaseFlow = (GameObject)Instantiate( m_CpPurchaseFlowPrefab );
		// The purchase flow goes under the scene root rather than this window. m_WindowPos places
		// it one unit in front of this window.
		SceneManager.AppendSceneRoot(createdPurchaseFlow);
		CPPurchaseFlowScript cpPurchaseFlow = createdPurchaseFlow.GetComponent<CPPurchaseFlowScript>();
		
		// 原点移動（親から移動分を+で足し込む値を代入）
		cpPurchaseFlow.m_WindowPos = transform.position + new Vector3( 0f, 0f, -1f ) ;
		
		// 購入開始
		cpPurchaseFlow.Begin( currentCP, null );
		
		// 終了するまで待ち
		while( cpPurchaseFlow.GetResult() == CPPurchaseFlowScript.RESULT.NONE ) { yield return null; }
		
		// CPを更新
		m_Resource.cp = cpPurchaseFlow.GetCP();
		m_TextCP.Text = m_Resource.cp.ToString();
	}

	public void TapRate()
	{
		// Without a pack, which is the case after the city-selection SetInitData, there is no id
		// to look up.
		if( m_Pack == null )
		{
			return;
		}

		GameObject obj = Instantiate( ResourceManager.Load( ShopApplicationScript.PrefabPath + "ShopPackRateWindow" ) ) as GameObject;
		obj.transform.parent         = transform;
		obj.transform.localPosition  = new Vector3( 0f, 0f, -1f );
		ShopPackRateView url_view = obj.GetComponentInChildren<ShopPackRateView>();
		if( url_view != null )
		{
			// Appends the pack id to the server base address for the rate page.
			url_view.m_url = ServerComWork.stBaseURL + "web/GachaRateView.do?gacha_id=" + m_Pack.id;
		}
	}


	// 送信処理
	private bool bCoRecieveRunning = false;
	
	// リトライ処理
	private bool bCoRetryRunning = false;

	// 残しすぎキャラ確認処理実行中
	private bool bCoConfirmHoldOverRunning = false;
	#endregion
}
