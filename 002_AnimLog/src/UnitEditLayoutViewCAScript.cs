/*
 * Drives a screen where a commander card is dropped onto a target slot and CP or DP is spent to
 * raise its awake level. Start requests the awake list from the server, and its success handler
 * caches the reply in dataCommanderAwake, which the price buttons, the dialogs and
 * GetCommanderCard all read. Dropping a list card sets numTargetUniqueID, builds the target card,
 * prices both buttons and rebuilds the list without it; dropping the target back into the list
 * clears it. A price tap can open a confirmation dialog whose decide button calls TapAwakeExecute,
 * and the exec reply runs a coroutine that plays effects, refreshes the database and opens a
 * success, retry or failure dialog. Closing a dialog through the parameterless TapDialogCancel
 * requests the awake list again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//職業別強化画面
public class UnitEditLayoutViewCAScript : UnitEditLayoutBase
{
	//============================================================
	// 制限事項
	//============================================================
	private static ushort[] awake_item_name = {
		3613, 3612, 3611, 3610
	};

	//============================================================
	// 外部設定
	//============================================================
	[SerializeField] UIPanelTab tabCommanderPanel;
	/// <summary>
	/// Its text shows the monster count and maximum, filled in by Setup.
	/// </summary>
	[SerializeField] UIButton	buttonMonstarPanel;
	
	[SerializeField] Transform transListCommander;
	[SerializeField] SpriteText textListPage;
	/// <summary>
	/// Both arrays are walked in parallel with dataCommanderAwake.awake_item by
	/// UpdateAwakeItemList, so each needs at least AWAKE_ITEM_TYPE.MAX entries.
	/// </summary>
	[SerializeField] GameObject[] objectAwakeItem = new GameObject[(int)SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.MAX];
	[SerializeField] SpriteText[] textNumAwakeItem = new SpriteText[(int)SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.MAX];

	/// <summary>
	/// Anchors that get a UnitEditCpButtonBig instance as a child in Awake; GetScript_CpButtonBig
	/// finds it again by searching the children.
	/// </summary>
	[SerializeField] GameObject linkCpButton;
	[SerializeField] GameObject linkDpButton;

	/// <summary>
	/// The target card is built as children of this sprite, and its position, width and height form
	/// the drop rectangle in CalcDelegate_SetBaseCard.
	/// </summary>
	[SerializeField] PackedSprite 	spriteDropTarget;

	/// <summary>
	/// These two are always toggled opposite each other: before is shown while no target is set,
	/// after while one is.
	/// </summary>
	[SerializeField] GameObject	objectSelectBefore;
	[SerializeField] GameObject	objectSelectAfter;

	//ダイアログ
	[SerializeField] GameObject dialogTryNormal;
	[SerializeField] GameObject dialogTryWarning;
	[SerializeField] GameObject dialogRetry;
	[SerializeField] GameObject dialogSuccess;
	[SerializeField] GameObject dialogFailure;
	/// <summary>
	/// Holds the decide button that TapDialogOpen creates for each dialog; TapDialogCancel_Internal
	/// destroys its first child.
	/// </summary>
	[SerializeField] GameObject linkDialogDecide;
	/// <summary>
	/// Shared button and message blocks that are reparented under whichever dialog is open and
	/// detached again when dialogs close.
	/// </summary>
	[SerializeField] GameObject topDialogButtons;
	[SerializeField] GameObject topDialogMessage;

	/// <summary>
	/// Result banners; each carries the UnitEditCounterScript that times how long it stays visible.
	/// </summary>
	[SerializeField]
	GameObject objectSuccess;
	[SerializeField]
	GameObject objectFailed;

	//============================================================
	// 変数
	//============================================================
	UIScrollList listCommander;

	/// <summary>
	/// Passed to InitScrollList on every list rebuild.
	/// </summary>
	UnityEngine.Object prefabScrollList;

	/// <summary>
	/// Current list page; CalcPageInfo reads and rewrites it by ref.
	/// </summary>
	int numListPageIndex;
	/// <summary>
	/// Unique id of the card in the target slot, or -1 when the slot is empty; callers test it with
	/// &gt;= 0.
	/// </summary>
	long numTargetUniqueID;

	/// <summary>
	/// Set when the target is dropped back so the next rebuild pages to that card; UpdatePageInfo
	/// resets it to -1 after one use.
	/// </summary>
	long numForcusUniqueID;

	/// <summary>
	/// Currency and retry mode sent by TapAwakeExecute; the tap handlers and the retry branch set
	/// them before opening a dialog.
	/// </summary>
	bool isSelectCp;
	bool isRetryMode;

	/// <summary>
	/// True while a result banner counts down; the countdown callback clears it to end the
	/// coroutine's wait.
	/// </summary>
	bool isProduction;

	UnityEngine.Object m_GaugeEffectResource;
	UnityEngine.Object m_FlushEffectResource;
	UnityEngine.Object m_LightEffectResource;

	/// <summary>
	/// Stays null until the first awake list reply, so the lookups below check it before use.
	/// </summary>
	SIM_CommanderAwakeList dataCommanderAwake;

	/// <summary>
	/// Cached by UpdateButtonInfo; a price of 0 means no awake entry for the target, and the tap
	/// handlers then return early.
	/// </summary>
	int m_PriceCP;
	int m_PriceDP;
	int m_UserCP;
	bool m_CanRetry;

	//============================================================
	// Unity
	//============================================================
	void Awake()
	{
		// Set here and cleared in Release.
		UnitEditApplicationScript.IsAwakeCommander = true;

		listCommander = null;

		prefabScrollList = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditScrollListShortPrefab" );
		m_GaugeEffectResource = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditCardSynthesisEffectPrefab" );
		m_FlushEffectResource = ResourceManager.Load( "SIM/UnitEdit/Effects/eff_unt_cardlight" );
		m_LightEffectResource = ResourceManager.Load( "SIM/UnitEdit/Effects/eff_unt_cardlight" );
		numListPageIndex = 0;
		// Start with an empty target slot and no card to page to.
		numTargetUniqueID = -1;

		numForcusUniqueID = -1;

		objectSelectBefore.SetActive( true );
		objectSelectAfter.SetActive( false );

		objectSuccess.SetActive( false );
		objectFailed.SetActive( false );

		// The tap method names are handed to SetupProgress as strings, so they must keep naming
		// TapButtonCp and TapButtonDp below.
		CreateCpButton( linkCpButton, true, "TapButtonCp" );
		CreateCpButton( linkDpButton, false, "TapButtonDp" );

		// Hides all five dialogs and detaches the shared blocks, so the screen starts with no
		// dialog open.
		TapDialogCancel_Internal();
	}

	void Start()
	{
		// The tab state is looked up by the name "True" instead of a fixed index.
		tabCommanderPanel.SetState(tabCommanderPanel.GetStateIndex("True"));

		//ロード開始
		UnitEditApplicationScript.StartIndicatorView();

		// The request object isn't kept; results come back only through the three callbacks, and
		// both the success and error paths stop the indicator.
		new UnitEditUpdater.CommanderAwakeList( 	//アセットとすり合わせを行う
			new ServerWebRequest.ErrorDelegate( CommanderAwakeList_ErrorDelegate ),
			new Action<Dictionary<string, object>>( CommanderAwakeList_SuccessAction ),
			new Action<Dictionary<string, object>>( CommanderAwakeList_FailureAction ) );
	}

	//============================================================
	// 基本執務
	//============================================================
	public override void Release()
	{
		// Undoes the flag and buttons set up in Awake.
		UnitEditApplicationScript.IsAwakeCommander = false;

		listCommander = null;

		prefabScrollList = null;

		dataCommanderAwake = null;

		ReleaseCpButton( linkCpButton );
		ReleaseCpButton( linkDpButton );

		TapDialogCancel_Internal();
	}
	/// <summary>
	/// Fills buttons and list from the local database, before any server data arrives.
	/// </summary>
	public override void Setup( UnitEditDataBaseScript dataBaseScript )
	{
		UpdateButtonInfo( dataBaseScript.GetUserCp(), dataBaseScript.GetUserDp() );

		// The template's [VALUE_01] gets the monster count and [VALUE_02] the maximum, e.g. 12 and
		// 100.
		buttonMonstarPanel.Text = MLTable.GetString( 3206 ).Replace( "[VALUE_01]", dataBaseScript.GetMonsterList().Count.ToString() ).Replace( "[VALUE_02]", dataBaseScript.GetMonsterMax().ToString() );

		UpdatePageInfo( dataBaseScript, 0 );
	}

	//==================================================
	// リストアップ
	//==================================================
	void CommanderAwakeList_SuccessAction( Dictionary<string, object> _json )
	{
		// The server's CP and DP replace the global values, then both buttons are repriced.
		dataCommanderAwake = new SIM_CommanderAwakeList( _json );

		AppGlobal.resource.cp = dataCommanderAwake.user_cp;
		AppGlobal.resource.dp = dataCommanderAwake.user_dp;

		UpdateButtonInfo( dataCommanderAwake.user_cp, dataCommanderAwake.user_dp );
		// When no awake entry matches the current target, both prices become 0 and the price taps
		// do nothing.
		UpdateButtonInfo( numTargetUniqueID );

		//ロード終了
		UnitEditApplicationScript.StopIndicatorView( false );
	}
	/// <summary>
	/// A failure reply is handled the same way as a request error.
	/// </summary>
	void CommanderAwakeList_FailureAction( Dictionary<string, object> _json )
	{
		CommanderAwakeList_ErrorDelegate( ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, false );
	}
	/// <summary>
	/// Without awake data the screen can't work, so it switches to the SkillUp layout.
	/// </summary>
	void CommanderAwakeList_ErrorDelegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		//ロード終了
		UnitEditApplicationScript.StopIndicatorView( false );

		//モンスター能力向上画面へ
		TapTabMonster();
	}

	//==================================================
	// 喚醒実行
	//==================================================
	void CommanderAwakeExec_SuccessAction( Dictionary<string, object> _json )
	{
		SIM_CommanderAwakeExec awake_result = new SIM_CommanderAwakeExec( _json );

		// The card is looked up with the target id as it is when the reply arrives, before the
		// coroutine starts.
		UnitEditCommonDefine.CardData commander_card = GetCommanderCard( numTargetUniqueID );

		StartCoroutine( CoCommanderAwakeExec_SuccessAction( _json, awake_result, commander_card ) );
	}
	IEnumerator CoCommanderAwakeExec_SuccessAction( Dictionary<string, object> _json, SIM_CommanderAwakeExec _awake_result, UnitEditCommonDefine.CardData _commander_card )
	{
		//ロード終了
		UnitEditApplicationScript.StopIndicatorView( false );

		//パネル操作不可能
		UnitEditApplicationScript.TouchMask = true;

		// With no card, effects and data updates are skipped, but the banner and result dialog
		// still appear.
		if( _commander_card != null ) {
			SIM_Commander target_commander = _commander_card.CommanderData.GetSimCommander();
			CommanderDataBase.Commander commander_data = AppGlobal.GetCommander( target_commander.c_id );

			// The exec reply is assignable to the cached list field, so on success it replaces it
			// whole; on failure only currencies and item counts are copied, keeping the
			// per-commander prices.
			if( _awake_result.is_success == true ) {
				dataCommanderAwake = _awake_result;
			}else {
				dataCommanderAwake.user_cp = _awake_result.user_cp;
				dataCommanderAwake.user_dp = _awake_result.user_dp;
				// Overwrites from index 0; the reply's array must not be longer than the cached
				// one.
				_awake_result.awake_item.CopyTo( dataCommanderAwake.awake_item, 0 );
			}

			// The end_action closure clears this flag, and the loop below waits one frame at a
			// time until the effect calls it.
			bool is_active = true;
			GameObject synthesis_object = (GameObject)Instantiate( m_GaugeEffectResource );
			SceneManager.AppendSceneRoot( synthesis_object );
			UnitEditCardSynthesisEffectScript synthesis_script = (UnitEditCardSynthesisEffectScript)synthesis_object.GetComponent<UnitEditCardSynthesisEffectScript>();
			Action end_action = delegate()
			{
				is_active = false;
			};
			// The effect gets only the commander and the success flag; the monster slots are null
			// and levelUp is false.
			UnitEditCardSynthesisEffectScript.BeginAction begin_action = delegate( out SIM_Monster baseMonster, out SIM_Commander baseCommander, out SIM_Monster[] addMonsterArray, out bool success, out bool levelUp )
			{
				baseCommander = target_commander;
				baseMonster = null;
				addMonsterArray = null;
				success = _awake_result.is_success;
				levelUp = false;
			};
			synthesis_script.SetupCommanderAwake( begin_action, end_action );
			while( is_active ) {
				yield return null;
			}

			// The second effect is chosen by the result, placed at a fixed world position and
			// destroyed after one second.
			GameObject card_flush_effect = null;
			if( _awake_result.is_success == true ) {
				card_flush_effect = (GameObject)Instantiate( m_FlushEffectResource );
			}else {
				card_flush_effect = (GameObject)Instantiate( m_LightEffectResource );
			}
			SceneManager.AppendSceneRoot( card_flush_effect );
			card_flush_effect.transform.position = new Vector3( 235, -40, 0 );
			
			yield return new WaitForSeconds( 1.0f );

			Destroy( card_flush_effect );

			// The old target card is removed before it is rebuilt from the updated data.
			GameObjectUtility.DestroyGameObjectChildren( spriteDropTarget.transform );

			AppGlobal.resource.cp = dataCommanderAwake.user_cp;
			AppGlobal.resource.dp = dataCommanderAwake.user_dp;

			//データベースの更新
			if( _awake_result.is_success == true ) {
				// On success the commander is refreshed from the reply by target id, and monsters
				// and units are updated only when the reply holds them.
				UnitEditApplicationScript.DataBase.RefreshCommander( SIM_CommanderAwakeList.Get_SIM_Commander( _json, numTargetUniqueID ) );

				SIM_Monster[] monsters;
				ServerUtility.Parse_SIM_Monsters( _json, out monsters );
				if( monsters != null ) {
					UnitEditApplicationScript.DataBase.updateMonsterList( monsters );
				}
				SIM_MonsterUnit[] monsterUnits;
				ServerUtility.Parse_SIM_MonsterUnits( _json, out monsterUnits );
				if( monsterUnits != null ) {
					UnitEditApplicationScript.DataBase.updateUnitList( monsterUnits );
				}
			}

			//ターゲット展開
			List<SIM_MonsterUnit> unit_list = UnitEditApplicationScript.DataBase.GetSimMonsterUnit();
			UnitEditTargetCard.SetBaseCard( target_commander, spriteDropTarget.transform, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionActionTarget, unit_list );

			UpdateButtonInfo( dataCommanderAwake.user_cp, dataCommanderAwake.user_dp );
			UpdateButtonInfo( numTargetUniqueID );

			// At awake 5 or more, every item is grayed; otherwise only the item at the rarity
			// index stays white, e.g. rarity 2 lights index 2.
			if( target_commander.uniqData.awake >= 5 ) {
				UpdateAwakeItemList( false );
			}else {
				UpdateAwakeItemList( (SIM_CommanderAwakeList.AWAKE_ITEM_TYPE)commander_data.rarity );
			}
		}

		// StartCountDown receives 60 and the callback; the callback hides the banner and clears
		// isProduction, which ends the wait below.
		isProduction = true;

		//演出
		GameObject result_object;
		if( _awake_result.is_success ) {
			result_object = objectSuccess;
		}else {
			result_object = objectFailed;
		}
		result_object.SetActive( true );
		UnitEditCounterScript counter = result_object.GetComponent<UnitEditCounterScript>();
		Action<GameObject> end_count_action = delegate( GameObject _result_object )
		{
			_result_object.SetActive( false );
			isProduction = false;
		};
		counter.StartCountDown( 60, end_count_action, result_object );
		while( isProduction == true ) {
			yield return null;
		}

		//操作再開
		UnitEditApplicationScript.TouchMask = false;

		//Telop
		InformationBarGlobalScript.pushTelop( _awake_result.telop );

		if( _awake_result.is_success == true ) {
			TapDialogOpen( _awake_result.result_message, dialogSuccess );
		}else {
			// A retry sets CP and retry mode, so the decide button sends a CP retry. SetupView
			// must follow TapDialogOpen, because that call creates the decide button.
			if( _awake_result.can_retry_cp == true ) {
				isSelectCp = true;
				isRetryMode = true;
				TapDialogOpen( _awake_result.result_message, dialogRetry );
				GetScript_CpButtonBig( linkDialogDecide ).SetupView( _awake_result.user_cp );
				GetScript_CpButtonBig( linkDialogDecide ).SetupView( _awake_result.retry_rate, _awake_result.retry_cp );
			}else {
				TapDialogOpen( _awake_result.result_message, dialogFailure );
			}
		}

		yield return null;
	}
	void CommanderAwakeExec_FailureAction( Dictionary<string, object> _json )
	{
		CommanderAwakeExec_ErrorDelegate( ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, false );
	}
	/// <summary>
	/// Only the indicator is stopped; target, prices and dialogs stay as they were.
	/// </summary>
	void CommanderAwakeExec_ErrorDelegate( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		//ロード終了
		UnitEditApplicationScript.StopIndicatorView( false );
	}

	//==================================================
	// 画面切り替えリクエスト
	//==================================================
	public static void RequestChangeLayout()
	{
		// Static, so other screens can switch to this layout without an instance.
		UnitEditApplicationScript.CreateLayoutObjectDirect( UnitEditCommonDefine.UnitLayout.CommanderAwake, null, false );
	}

	//==================================================
	// Tab
	//==================================================
	void TapTabMonster()
	{
		UnitEditApplicationScript.CreateLayoutObjectDirect( UnitEditCommonDefine.UnitLayout.SkillUp, null, false );
	}
	
	void TapTabCommander()
	{
	}

	//==================================================
	// ページ変更ボタン
	//==================================================
	void TapPrev()
	{
		// Page deltas of -1 and +1 are passed to CalcPageInfo.
		UpdatePageInfo( -1 );
	}
	void TapNext()
	{
		UpdatePageInfo( 1 );
	}

	void TapButtonDp()
	{
		// No price means no awake entry for the target. There is no DP balance check here.
		if( m_PriceDP <= 0 ) {
			return;
		}
		TapAwakeRequest( 636, false );
	}

	/// <summary>
	/// Purchase callback: reprices the buttons from the updated database.
	/// </summary>
	void setText( UnitEditDataBaseScript dataBaseScript )
	{
		UpdateButtonInfo( dataBaseScript.GetUserCp(), dataBaseScript.GetUserDp() );
	}

	void TapButtonCp()
	{
		if( m_PriceCP <= 0 ) {
			return;
		}

		// With too little CP, the purchase flow opens instead. After a DONE result the database
		// and buttons update, and the user taps again to continue.
		if( m_PriceCP > m_UserCP ) {
			CPPurchaseFlowScript.Done purchase_done = delegate(CPPurchaseFlowScript.RESULT result, int cp )
			{
				if( result == CPPurchaseFlowScript.RESULT.DONE ) {
					UnitEditApplicationScript.UpdateDataBase_CpPurchase(cp, setText );
				}
			};
			UnitEditApplicationScript.OpenCpPurchaseFlow( m_UserCP, purchase_done );
		}else {
			// Without a retry option, a second message showing retry_cp is appended and the
			// warning dialog is used.
			if( m_CanRetry == true ) {
				TapAwakeRequest( 635, true );
			}else {
				TapAwakeRequest( 635, 648, true );
			}
		}
	}
	/// <summary>
	/// 0xFFFF marks "no sub message" for the overload below.
	/// </summary>
	void TapAwakeRequest( ushort _message_id, bool _is_cp )
	{
		TapAwakeRequest( _message_id, 0xFFFF, _is_cp );
	}
	void TapAwakeRequest( ushort _message_id, ushort _sub_message_id, bool _is_cp )
	{
		// Does nothing while the target slot is empty.
		if( numTargetUniqueID >= 0 ) {
			string message = MLTable.GetString( _message_id );

			//対象カードから、モンスター情報を取り出す
			UnitEditCommonDefine.CardData commander_card = GetCommanderCard( numTargetUniqueID );
			// GetCommanderCard returns null unless the card is in the database and has an awake
			// entry.
			if( commander_card != null ) {
				SIM_Commander target_commander = commander_card.CommanderData.GetSimCommander();
				SIM_CommanderAwake commander_awake = dataCommanderAwake.commanders_awake[ numTargetUniqueID ];

				CommanderDataBase.Commander commander_data = AppGlobal.GetCommander( target_commander.c_id );
				message = message.Replace( "[COMMANDER_01]", target_commander.name );
				// Placeholders: commander name, the item name chosen by rarity, a fixed count of
				// 1, and the CP or DP price.
				message = message.Replace( "[ITEM_01]", MLTable.GetString( awake_item_name[ (int)commander_data.rarity ] ) );
				message = message.Replace( "[VALUE_01]", "1" );

				if( _is_cp == true ) {
					message = message.Replace( "[VALUE_02]", commander_awake.cp.ToString() );
				}else {
					message = message.Replace( "[VALUE_02]", commander_awake.dp.ToString() );
				}
				// The sub message gets retry_cp in [VALUE_01] and goes after a newline.
				if( _sub_message_id != 0xFFFF ) {
					string sub_message = MLTable.GetString( _sub_message_id );
					sub_message = sub_message.Replace( "[VALUE_01]", commander_awake.retry_cp.ToString() );
					message += '\n' +  sub_message;
				}

				// A fresh attempt is never retry mode; only the retry branch of the exec coroutine
				// sets that.
				isSelectCp = _is_cp;
				isRetryMode = false;
				if( _is_cp == true && m_CanRetry == false ) {
					TapDialogOpen( message, dialogTryWarning );
				}else {
					TapDialogOpen( message, dialogTryNormal );
				}

				//ボタンの更新
				if( _is_cp == true ) {
					GetScript_CpButtonBig( linkDialogDecide ).SetupView( dataCommanderAwake.user_cp );
					GetScript_CpButtonBig( linkDialogDecide ).SetupView( commander_awake.rate_cp, commander_awake.cp );
				}else {
					GetScript_CpButtonBig( linkDialogDecide ).SetupView( dataCommanderAwake.user_dp );
					GetScript_CpButtonBig( linkDialogDecide ).SetupView( commander_awake.rate_dp, commander_awake.dp );
				}
			}
		}
	}

	//==================================================
	// アイテムリスト
	//==================================================
	void UpdateAwakeItemList( SIM_CommanderAwakeList.AWAKE_ITEM_TYPE _active_item )
	{
		if( dataCommanderAwake != null ) {
			for( int i = (int)SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.MAX - 1 ; i >= 0 ; --i ) {
				textNumAwakeItem[ i ].Text = dataCommanderAwake.awake_item[ i ].ToString();

				Color color;
				if( _active_item == (SIM_CommanderAwakeList.AWAKE_ITEM_TYPE)i ) {
					color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE );
				}else {
					color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.GRAY );
				}
				UpdateAwakeItem( objectAwakeItem[ i ], color );
			}
		}
	}
	/// <summary>
	/// Same loop, but every item gets one color: white when active, gray when not.
	/// </summary>
	void UpdateAwakeItemList( bool _is_active )
	{
		if( dataCommanderAwake != null ) {
			for( int i = (int)SIM_CommanderAwakeList.AWAKE_ITEM_TYPE.MAX - 1 ; i >= 0 ; --i ) {
				textNumAwakeItem[ i ].Text = dataCommanderAwake.awake_item[ i ].ToString();

				Color color;
				if( _is_active == true ) {
					color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.WHITE );
				}else {
					color = CommonMenuTextColor.GetColor( CommonMenuTextColor.FONT_COLOR.GRAY );
				}
				UpdateAwakeItem( objectAwakeItem[ i ], color );
			}
		}
	}
	/// <summary>
	/// Recolors every PackedSprite and SpriteText under the item, so nested parts change color
	/// together.
	/// </summary>
	void UpdateAwakeItem( GameObject _object_item, Color _color )
	{
		PackedSprite[] sprites = _object_item.GetComponentsInChildren<PackedSprite>();
		if( sprites != null ) {
			foreach( PackedSprite sprite in sprites ) {
				sprite.SetColor( _color );
			}
		}
		SpriteText[] texts = _object_item.GetComponentsInChildren<SpriteText>();
		if( texts != null ) {
			foreach( SpriteText text in texts ) {
				text.SetColor( _color );
			}
		}
	}

	/// <summary>
	/// Only the CP balance is cached, because only the CP tap compares price to balance.
	/// </summary>
	void UpdateButtonInfo( int _num_cp, int _num_dp )
	{
		GetScript_CpButtonBig( linkCpButton ).SetupView( _num_cp );
		GetScript_CpButtonBig( linkDpButton ).SetupView( _num_dp );

		m_UserCP = _num_cp;
	}
	/// <summary>
	/// Resets to zero and no retry, then fills from the awake entry if one exists; a missing id
	/// leaves both buttons at rate 0 and price 0.
	/// </summary>
	void UpdateButtonInfo( long _commander_unique_id )
	{
		int num_cp = 0;
		int num_dp = 0;
		int rate_cp = 0;
		int rate_dp = 0;

		m_CanRetry = false;

		if( dataCommanderAwake.commanders_awake.ContainsKey( _commander_unique_id ) == true ) {
			SIM_CommanderAwake awake_info = dataCommanderAwake.commanders_awake[ _commander_unique_id ];
			num_cp = awake_info.cp;
			num_dp = awake_info.dp;
			rate_cp = awake_info.rate_cp;
			rate_dp = awake_info.rate_dp;

			m_CanRetry = awake_info.can_retry_cp;
		}

		GetScript_CpButtonBig( linkCpButton ).SetupView( rate_cp, num_cp );
		GetScript_CpButtonBig( linkDpButton ).SetupView( rate_dp, num_dp );

		m_PriceCP = num_cp;
		m_PriceDP = num_dp;
	}

	//ページ送り
	void UpdatePageInfo( int _add_page )
	{
		UpdatePageInfo( null, _add_page );
	}
	/// <summary>
	/// A null database means the application's shared database is used; Setup passes its own before
	/// that is in use.
	/// </summary>
	void UpdatePageInfo( UnitEditDataBaseScript _database, int _add_page )
	{
		List<UnitEditCommonDefine.CardData> commander_list;
		if( _database != null ) {
			commander_list = _database.GetCommanderList();
		}else {
			commander_list = UnitEditApplicationScript.DataBase.GetCommanderList();
		}
		int file_num = commander_list.Count;

		//対象カードは表示しない
		if( numTargetUniqueID >= 0 ) {
			// One slot is reserved for the excluded target and clamped at 0, e.g. a list holding
			// only the target gives 0.
			file_num -= 1;
			if( file_num < 0 ) {
				file_num = 0;
			}
		}
		
		// The count is only a capacity; each kept card gets a new CardData around the same
		// CommanderData, and the target id is filtered out.
		List<UnitEditCommonDefine.CardData> file_list = new List<UnitEditCommonDefine.CardData>( file_num );
		if( file_num > 0 ) {
			foreach( UnitEditCommonDefine.CardData card_data in commander_list ) {
				if( card_data.CommanderData.GetUniqId() != numTargetUniqueID ) {
					//対象カードは表示しない
					file_list.Add( new UnitEditCommonDefine.CardData( card_data.CommanderData ) );
				}
			}
		}

		linkOffCardButton ();

		// The scroll position is saved before InitScrollList replaces the list and restored after
		// the rebuild, so paging keeps the view in place.
		float old_position = 0;
		if( listCommander != null ) {
			old_position = listCommander.ScrollPosition;
		}
		listCommander = InitScrollList( transListCommander, prefabScrollList );

		//スクロールリスト作成
		int page_count = 0;
		int column_num = 0;
		int element_num = 0;
		// With a focus id and no page delta, CalcPageInfo picks the page holding that card;
		// otherwise it applies the delta.
		if( numForcusUniqueID >= 0 && _add_page == 0) {
			UnitEditCardsFile.CalcPageInfo( ref page_count, ref numListPageIndex, ref column_num, ref element_num, file_list, new UnitEditCommonDefine.UnitEditUniqId( numForcusUniqueID ), true );
		}else {
			UnitEditCardsFile.CalcPageInfo( ref page_count, ref numListPageIndex, ref column_num, ref element_num, file_list, _add_page, true );
		}
		//カード表示
		UnitEditCardsFile.SetScrollListCommanderShort( listCommander, file_list, GetCacheCardButtonOfCardsFileSkill, InstantiateCardButtonOfCardsFileSkill, SetCardOptionAction, column_num, element_num );
		//CardsFileにはSkillUpInitializeScriptが付いていないのでその代わり
		textListPage.Text = ( numListPageIndex + 1 ).ToString() + "/" + page_count.ToString();
		
		//コマンダーパネルの個数更新
		tabCommanderPanel.Text = MLTable.GetString( 3205 ).Replace("[VALUE_01]", file_list.Count.ToString());

		UnitEditScrollListArrowScript arrow = GetComponent<UnitEditScrollListArrowScript>();
		arrow.ScrollList = listCommander;

		listCommander.ScrollPosition = old_position;

		deactiveOffCardButton ();

		numForcusUniqueID = -1;
	}

	//述語
	void SetCardOptionAction( GameObject _card_object )
	{
		//喚醒・リンクの反映
		UnitEditInstantiateCard.SetStateAwake( _card_object );
		CardCommanderAwakeInitializeScript card_commander = _card_object.GetComponentInChildren<CardCommanderAwakeInitializeScript>();
		if( card_commander != null ) {
			UnitEditCommonDefine.CardData card_data = GetCommanderCard( card_commander.m_UniqueID );
			if( card_data != null ) {
				card_commander.UpdateAwake( card_data.CommanderData.GetSimCommander(), true );
			}
		}

		//ドロップ先の変更
		UnitEditCardDragDropDelegateHolderScript holder = _card_object.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		if( holder != null ) {
			// The other lists are cleared so a list card can't be dropped anywhere else.
			holder.cardsFileFuncSetList.Clear();
			holder.unitsFuncSetList.Clear();
			holder.targetCardFuncSetList.Clear();
			holder.targetCardFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet( CalcDelegate_SetBaseCard, GetDelegate_SetBaseCard ) );
		}
		
		//レイヤーの変更
		GameObjectUtility.SetLayerRecursively( _card_object.transform, LayerMask.NameToLayer( "Yuka" ) );
	}
	/// <summary>
	/// Target card: its only drop destination is the list, which cancels the selection.
	/// </summary>
	void SetCardOptionActionTarget( GameObject _card_object )
	{
		//喚醒・リンクの反映
		UnitEditInstantiateCard.SetStateAwake( _card_object );

		//ドロップ先の変更
		UnitEditCardDragDropDelegateHolderScript holder = _card_object.GetComponent<UnitEditCardDragDropDelegateHolderScript>();
		if( holder != null ) {
			holder.cardsFileFuncSetList.Clear();
			holder.unitsFuncSetList.Clear();
			holder.targetCardFuncSetList.Clear();
			holder.cardsFileFuncSetList.Add( new UnitEditCardDragDropDelegateHolderScript.FuncSet( CalcDelegate_CancelBaseCard, GetDelegate_CancelBaseCard ) );
		}
		
		//レイヤーの変更
		GameObjectUtility.SetLayerRecursively( _card_object.transform, LayerMask.NameToLayer( "Yuka" ) );
	}
	/// <summary>
	/// Returns lower-left and upper-right corners from the center and size, e.g. center (100,50),
	/// 80 by 120 gives (60,-10) and (140,110).
	/// </summary>
	Vector3[] CalcDelegate_SetBaseCard() {
		Vector3 screen_pos = spriteDropTarget.transform.position;
		return new Vector3[] {
			new Vector3( screen_pos.x - 0.5f * spriteDropTarget.width, screen_pos.y - 0.5f * spriteDropTarget.height, screen_pos.z ),
			new Vector3( screen_pos.x + 0.5f * spriteDropTarget.width, screen_pos.y + 0.5f * spriteDropTarget.height, screen_pos.z ),
		};
	}
	/// <summary>
	/// Same rectangle built from the list's viewableArea.
	/// </summary>
	Vector3[] CalcDelegate_CancelBaseCard() {
		Vector3 screen_pos = listCommander.transform.position;
		return new Vector3[] {
			new Vector3( screen_pos.x - 0.5f * listCommander.viewableArea.x, screen_pos.y - 0.5f * listCommander.viewableArea.y, screen_pos.z ),
			new Vector3( screen_pos.x + 0.5f * listCommander.viewableArea.x, screen_pos.y + 0.5f * listCommander.viewableArea.y, screen_pos.z ),
		};
	}
	/// <summary>
	/// Returns at once with dropCheck false; the target is set up a frame later in the coroutine,
	/// and that coroutine stops the indicator.
	/// </summary>
	UnitEditCommonDefine.UnitFormData GetDelegate_SetBaseCard(Vector3 _card_position, Vector3[] _screen_positions, UnitEditCommonDefine.CardData _card_data) {
		//ロード開始
		UnitEditApplicationScript.StartIndicatorView();

		StartCoroutine( CoGetDelegate_SetBaseCard( _card_data ) );

		//とりあえずアクションだけ行っておく
		UnitEditCommonDefine.UnitFormData dropInfo = new UnitEditCommonDefine.UnitFormData();
		dropInfo.networkType = UnitEditCommonDefine.NetworkType.CommanderAwake;
		dropInfo.dropCheck = false;
		return dropInfo;
	}
	IEnumerator CoGetDelegate_SetBaseCard( UnitEditCommonDefine.CardData _card_data )
	{
		yield return null;

		objectSelectBefore.SetActive( false );
		objectSelectAfter.SetActive( true );

		numTargetUniqueID = _card_data.CommanderData.GetUniqId();
		SIM_Commander target_commander = _card_data.CommanderData.GetSimCommander();
		List<SIM_MonsterUnit> unit_list = UnitEditApplicationScript.DataBase.GetSimMonsterUnit();
		UnitEditTargetCard.SetBaseCard( target_commander, spriteDropTarget.transform, UnitEditInstantiateCard.InstantiateCardButtonOfTargetCard, SetCardOptionActionTarget, unit_list );
		
		UpdateButtonInfo( numTargetUniqueID );

		CommanderDataBase.Commander commander_data = AppGlobal.GetCommander( target_commander.c_id );
		// At awake 5 or more, an error dialog opens, but the card stays in the target slot.
		if( target_commander.uniqData.awake >= 5 ) {
			UpdateAwakeItemList( false );
			//喚醒 上限エラー

			ErrorDialog.Context dialog_context;
			dialog_context.fatal = false;
			dialog_context.text = MLTable.GetString( 637 );
			dialog_context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
			ErrorDialog.SetDialog( dialog_context );
		}else {
			UpdateAwakeItemList( (SIM_CommanderAwakeList.AWAKE_ITEM_TYPE)commander_data.rarity );
		}

		// Rebuilds the list so the new target no longer appears in it.
		UpdatePageInfo( 0 );

		//ロード終了
		UnitEditApplicationScript.StopIndicatorView( false );

		yield return null;
	}
	UnitEditCommonDefine.UnitFormData GetDelegate_CancelBaseCard(Vector3 _card_position, Vector3[] _screen_positions, UnitEditCommonDefine.CardData _card_data) {
		// The old target becomes the focus, so the rebuild pages to where it sits in the list.
		numForcusUniqueID = numTargetUniqueID;
		
		//リストを状態戻し
		numTargetUniqueID = -1;
		UpdateButtonInfo( numTargetUniqueID );
		UpdatePageInfo( 0 );

		//ターゲット戻し
		objectSelectBefore.SetActive( true );
		objectSelectAfter.SetActive( false );

		GameObjectUtility.DestroyGameObjectChildren( spriteDropTarget.transform );

		UnitEditCommonDefine.UnitFormData dropInfo = new UnitEditCommonDefine.UnitFormData();
		dropInfo.networkType = UnitEditCommonDefine.NetworkType.CommanderAwake;
		dropInfo.dropCheck = false;
		return dropInfo;
	}

	/// <summary>
	/// Needs both a database card and an awake entry with the id; returns null otherwise, including
	/// before the first list reply.
	/// </summary>
	UnitEditCommonDefine.CardData GetCommanderCard( long _unique_id )
	{
		if( dataCommanderAwake != null ) {
			List<UnitEditCommonDefine.CardData> commander_list = UnitEditApplicationScript.DataBase.GetCommanderList();
			foreach( UnitEditCommonDefine.CardData card_data in commander_list ) {
				if( card_data.CommanderData.GetUniqId() == _unique_id && dataCommanderAwake.commanders_awake.ContainsKey( _unique_id ) == true ) {
					return card_data;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Loads and parents a new button instance, then copies the anchor's layer to every descendant
	/// so it renders and takes input like its anchor.
	/// </summary>
	void CreateCpButton( GameObject _link_object, bool _is_cp, string _tap_method_name )
	{
		UnityEngine.Object resource = ResourceManager.Load( "SIM/UnitEdit/Prefabs/UnitEditCpButtonBig" );
		GameObject object_instance = (GameObject)Instantiate( resource );
		object_instance.transform.parent = _link_object.transform;
		object_instance.transform.localPosition = Vector3.zero;
		object_instance.layer = _link_object.layer;
		Transform[] layer_objects = object_instance.GetComponentsInChildren<Transform>();
		foreach( Transform layer_object in layer_objects ) {
			layer_object.gameObject.layer = _link_object.layer;
		}
		UnitEditCpButtonBig view = object_instance.GetComponent<UnitEditCpButtonBig>();
		view.SetupProgress( this, _tap_method_name, _is_cp );
	}
	UnitEditCpButtonBig GetScript_CpButtonBig( GameObject _link_object )
	{
		return _link_object.GetComponentInChildren<UnitEditCpButtonBig>();
	}
	/// <summary>
	/// Detached before Destroy, which Unity defers to the end of the frame; otherwise a same-frame
	/// GetComponentInChildren would still find it.
	/// </summary>
	void ReleaseCpButton( GameObject _link_object )
	{
		UnitEditCpButtonBig button = _link_object.GetComponentInChildren<UnitEditCpButtonBig>();
		if( button != null ) {
			button.transform.parent = null;
			Destroy( button.gameObject );
		}
	}

	//ダイアログ
	void TapDialogOpen( string _message, GameObject _dialog_top )
	{
		TapDialogCancel_Internal();

		_dialog_top.SetActive( true );

		BoxCollider2D collider_2d = _dialog_top.GetComponent<BoxCollider2D>();
		//NinePartsWindowでは教育的指導モードのウインドウを作成する
		NinePartsWindow window = NinePartsWindow.LoadPrefabWindow( (int)GenericWindow.WINDOW_MODE.DisciplinaryMenu, collider_2d, 0, true );
		window.m_IsBgPlate = true;

		Transform tBtnLink = _dialog_top.transform.FindChild( "Buttons link" );
		if( tBtnLink != null ) {
			topDialogButtons.SetActive( true );
			topDialogButtons.transform.parent = tBtnLink;
			topDialogButtons.transform.localPosition = Vector3.zero;

			// The decide button's currency comes from isSelectCp, so callers set that before
			// opening.
			CreateCpButton( linkDialogDecide, isSelectCp, "TapAwakeExecute" );
		}

		Transform tMsgLink = _dialog_top.transform.FindChild( "Message link" );
		if( tMsgLink != null ) {
			BoxCollider2D msg_collider_2d = tMsgLink.GetComponent<BoxCollider2D>();
		
			topDialogMessage.SetActive( true );
			topDialogMessage.transform.parent = tMsgLink;
			// The message is centered on the link collider and wraps at its width.
			topDialogMessage.transform.localPosition = new Vector3(msg_collider_2d.center.x, msg_collider_2d.center.y);
			SimpleSpriteSystemFont font_point = topDialogMessage.GetComponent<SimpleSpriteSystemFont>();
			font_point.m_TextAreaSize = msg_collider_2d.size;
			font_point.m_WrappingWidth = msg_collider_2d.size.x;
			font_point.SetText( Vector2.zero, _message );
		}
	}
	void TapDialogCancel( GameObject _dialog_top )
	{
		NinePartsWindow window = _dialog_top.GetComponentInChildren<NinePartsWindow>();
		if( window != null ) {
			window.transform.parent = null;
			Destroy( window.gameObject );
		}
		_dialog_top.SetActive( false );
	}
	void TapDialogCancel_Internal()
	{
		// The decide button is removed only while the shared buttons are active, and only the
		// first child of the anchor.
		if( topDialogButtons.activeSelf == true ) {
			if( linkDialogDecide.transform.childCount > 0 ) {
				GameObject button = linkDialogDecide.transform.GetChild(0).gameObject;
				button.transform.parent = null;
				Destroy( button );
			}
			topDialogButtons.transform.parent = null;
			topDialogButtons.SetActive( false );
		}

		if( topDialogMessage.activeSelf == true ) {
			topDialogMessage.transform.parent = null;
			topDialogMessage.SetActive( false );
		}

		TapDialogCancel( dialogTryNormal );
		TapDialogCancel( dialogTryWarning );
		TapDialogCancel( dialogRetry );
		TapDialogCancel( dialogSuccess );
		TapDialogCancel( dialogFailure );
	}
	/// <summary>
	/// Closing this way also requests the awake list again, so prices and counts come from the
	/// server.
	/// </summary>
	void TapDialogCancel()
	{
		TapDialogCancel_Internal();

		//Re-List
		UnitEditApplicationScript.StartIndicatorView();

		new UnitEditUpdater.CommanderAwakeList( 	//アセットとすり合わせを行う
			new ServerWebRequest.ErrorDelegate( CommanderAwakeList_ErrorDelegate ),
			new Action<Dictionary<string, object>>( CommanderAwakeList_SuccessAction ),
			new Action<Dictionary<string, object>>( CommanderAwakeList_FailureAction ) );
	}
	/// <summary>
	/// Sends the target id, currency choice and retry mode; the exec callbacks handle the reply.
	/// </summary>
	void TapAwakeExecute()
	{
		TapDialogCancel_Internal();

		//ロード開始
		UnitEditApplicationScript.StartIndicatorView();

		//Excecute Request
		new UnitEditUpdater.CommanderAwakeExec(
			new ServerWebRequest.ErrorDelegate( CommanderAwakeExec_ErrorDelegate ),
			new Action<Dictionary<string, object>>( CommanderAwakeExec_SuccessAction ),
			new Action<Dictionary<string, object>>( CommanderAwakeExec_FailureAction ),
			numTargetUniqueID,
			isSelectCp,
			isRetryMode );
	}
}
