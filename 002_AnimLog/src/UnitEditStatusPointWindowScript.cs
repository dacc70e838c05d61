/*
 * Runs the status point dialog for one monster. OpenWindow stores the monster and callbacks, hooks
 * the back key to CloseWindow, and builds a shared RemainPoint from the monster's remaining
 * points. It then creates the frame, a side panel and one row per parameter, all as children of
 * this object. The pool's change callback keeps the remaining-point text and the up and reset
 * buttons in step with spending. OK confirms and passes four row counts to the caller; status
 * reset confirms, sends a server request and rebuilds the rows in place; close or back calls the
 * cancel callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ステータス強化画面スクリプト
/// </summary>
public class UnitEditStatusPointWindowScript : MonoBehaviour {
	// ------------------------------------------------------
	#region SerializeField
	// ------------------------------------------------------

	/** ステータスポイントテキストUI */
	public SpriteText m_StatusPointText;
	/** 攻撃範囲テキスト  */
	public SpriteText m_AttackRangeText;
	/** ステータス強化ボタン */
	public UIButton m_StatusUpButton;
	/** ステータスリセットボタン */
	public UIButton m_StatusResetButton;
	/** 基礎値リセットボタン */
	public UIButton m_AllResetButton;

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region MonoBehaviour
	// ------------------------------------------------------

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Public Method
	// ------------------------------------------------------

	/// <summary>
	/// ウィンドウをオープンすします.
	/// </summary>
	public void OpenWindow(SIM_Monster monster, System.Action<int, int, int, int> okAction, System.Action cancelAction) {
		// 戻る処理の最初に追加
		QuitManager.PushBackDelegate();
		// CloseWindow and the OK confirmation path each undo this pair before destroying the
		// window.
		QuitManager.RegisterBackDelegate(CloseWindow);

		m_Monster = monster;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;

		MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);
		m_AttackRangeText.Text = monsterData.range.ToString();

		// The constructor does not fire the change callback, so the Reset right after it is what
		// first draws the remaining count and sets the button states.
		m_RemainPoint = new RemainPoint(m_Monster.statusPoint.remain, changePointAction);

		m_RemainPoint.Reset();

		// 基底ウィンドウを生成します
		instantiateBaseWindow(transform);
		// 補助ウィンドウを生成します
		instantiateSubWindow(transform);
		// ステータスポイントを生成します
		for (int paramIndex = 0; paramIndex < MonsterCardGrowthRank.PARAM_NUM; paramIndex++)
		{
			// Each index also selects a slot in c_PositionArray, which has five entries. Siege
			// uses its own prefab, and its row is built with its buttons hidden.
			if(paramIndex != (int)MonsterCardGrowthRank.Param.Siege )
				instantiateStatusPoint(transform, paramIndex);
			else
				instantiateStatusPointSiege(transform, paramIndex);
		}
		// Runs after the rows exist and reads only the monster data, so it reflects points spent
		// before this dialog opened.
		initStatusResetButton();
	}

	/// <summary>
	/// ウィンドウをクローズします.
	/// </summary>
	public void CloseWindow() {
		// 戻る処理に追加しているものを削除
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_CancelAction != null) {
			m_CancelAction();
		}
		// Destroying this object also removes every child window and row created in OpenWindow.
		destroyWindow();
	}

	/// <summary>
	/// ウィンドウを破壊します.
	/// </summary>
	private void destroyWindow() {
		UnityEngine.Object.Destroy(gameObject);
	}

	#endregion

	// ------------------------------------------------------
	#region Private Method
	// ------------------------------------------------------
	/// <summary>
	/// 残りポイント
	/// </summary>
	public class RemainPoint {
		/// <summary>
		/// Current and default both start at point; the callback fires on every later change but
		/// not here.
		/// </summary>
		public RemainPoint( int point, Action<RemainPoint> changePointAction ) {
			this.m_CurrentPoint = point;
			this.m_DefaultPoint = point;
			this.m_ChangePointAction = changePointAction;
		}
		public int GetPoint() {
			return m_CurrentPoint;
		}
		/// <summary>
		/// Neither SubPoint nor AddPoint clamps, so callers check the bounds, as the row's TapPlus
		/// and TapMinus do.
		/// </summary>
		public void SubPoint( int point = 1 ) {
			m_CurrentPoint -= point;
			if(m_ChangePointAction != null) {
				m_ChangePointAction(this);
			}
		}
		public void AddPoint( int point = 1 ) {
			m_CurrentPoint += point;
			if(m_ChangePointAction != null) {
				m_ChangePointAction(this);
			}
		}
		/// <summary>
		/// Restores the value given to the constructor, discarding all spending.
		/// </summary>
		public void Reset() {
			m_CurrentPoint = m_DefaultPoint;
			if(m_ChangePointAction != null) {
				m_ChangePointAction(this);
			}
		}
		public bool IsReset() {
			// True once points have been spent since construction or the last Reset: default 10
			// with current 7 gives true, and current 10 gives false.
			return ( m_CurrentPoint < m_DefaultPoint );
		}
		int m_CurrentPoint;
		int m_DefaultPoint;
		Action<RemainPoint> m_ChangePointAction;
	}
	
	/** ステータスポイントボタンリスト */
	private List<UnitEditStatusPointButtonScript> m_StatusPointButtonList = new List<UnitEditStatusPointButtonScript>();
	/** 座標リスト */
	private static readonly Vector3[] c_PositionArray = new Vector3[] {
		new Vector3(-385.0f, 220.0f, 0.0f),
		new Vector3( -65.0f, 220.0f, 0.0f),
		new Vector3(-385.0f,  40.0f, 0.0f),
		new Vector3( -65.0f,  40.0f, 0.0f),
		new Vector3(-385.0f,-140.0f, 0.0f),
	};
	/** [OK]時に呼ぶデリゲート */
	private Action<int, int, int, int> m_OkAction = null;
	/** [Cancel]時に呼ぶデリゲート */
	private Action m_CancelAction = null;
	/** 使用していないステータスポイント */
	private RemainPoint m_RemainPoint = null;
	/** 処理中のフラグ */
	private bool m_Lock = false;

	/// <summary>
	/// 基底ウィンドウを生成、および初期化
	/// </summary>
	private void instantiateBaseWindow(Transform parentTransform) {
		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		GameObject child = UnityEngine.Object.Instantiate(prefab) as GameObject;
		child.transform.parent = parentTransform;
		child.transform.position = parentTransform.position;
		child.transform.Translate(0,0,0.5f);

		GenericWindow window = child.GetComponent<GenericWindow>();
		window.m_WindowSize = new Vector2( 920, 605 );
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		window.m_Text = string.Empty;
		
		// [Close] ボタンの設定
		UIButton buttonClose = child.transform.FindChild("CloseButton").GetComponent<UIButton>();
		buttonClose.scriptWithMethodToInvoke = this;
		// The handler is stored by name, so the close button depends on CloseWindow keeping that
		// name.
		buttonClose.methodToInvoke = "CloseWindow";
	}

	/// <summary>
	/// 補助ウィンドウを生成、および初期化
	/// </summary>
	private void instantiateSubWindow(Transform parentTransform) {
		UnityEngine.Object prefab = ResourceManager.Load("Window/Window05");
		GameObject child = UnityEngine.Object.Instantiate(prefab) as GameObject;
		child.transform.parent = parentTransform;
		child.transform.position = parentTransform.position;
		child.transform.Translate(320f, 180f, 0.5f);

		NinePartsWindow window = child.GetComponent<NinePartsWindow>();
		// A 176 by 80 panel offset by (320, 180, 0.5) from this object.
		window.m_WindowSize = new Vector2( 176, 80 );
	}

	/// <summary>
	///  各ステータスポイント表示領域を生成、および初期化
	/// </summary>
	private void instantiateStatusPoint(Transform parentTransform, int paramIndex) {
		UnityEngine.Object prefab = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditStatusPointButtonPrefab");
		GameObject child = UnityEngine.Object.Instantiate(prefab) as GameObject;
		child.transform.parent = parentTransform;
		child.transform.position = parentTransform.position;
		child.transform.Translate(c_PositionArray[paramIndex]);

		UnitEditStatusPointButtonScript script = child.GetComponent<UnitEditStatusPointButtonScript>();

		MonsterCardGrowthRank.Param param = (MonsterCardGrowthRank.Param)paramIndex;
		int baseValue = getParam(param);
		int upValue = getParamUp(param);
		int used = getUsedPoint(param);
		// The last argument is true for every parameter except Siege, so these rows keep their
		// plus and minus buttons.
		script.initialize(MonsterCardGrowthRank.GetName(param),
						  MonsterCardGrowthRank.GetText(param, upValue),
						  baseValue,
						  upValue,
						  used,
						  m_RemainPoint,
						  (paramIndex!=(int)MonsterCardGrowthRank.Param.Siege)
			              );
		
		// The list is filled in parameter order, so entry i is parameter i; TapButtonOk and
		// TapStatusReset rely on this.
		m_StatusPointButtonList.Add(script);
	}

	/// <summary>
	///  各ステータスポイント表示領域を生成、および初期化
	/// </summary>
	private void instantiateStatusPointSiege(Transform parentTransform, int paramIndex) {
		UnityEngine.Object prefab = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditStatusPointButtonSiegePrefab");
		GameObject child = UnityEngine.Object.Instantiate(prefab) as GameObject;
		child.transform.parent = parentTransform;
		child.transform.position = parentTransform.position;
		child.transform.Translate(c_PositionArray[paramIndex]);
		
		UnitEditStatusPointButtonScript script = child.GetComponent<UnitEditStatusPointButtonScript>();
		
		MonsterCardGrowthRank.Param param = (MonsterCardGrowthRank.Param)paramIndex;
		int baseValue = getParam(param);
		int upValue = getParamUp(param);
		int used = getUsedPoint(param);
		// Here the last argument is false, because this method is called only for Siege, so the
		// row's buttons are hidden.
		script.initialize(MonsterCardGrowthRank.GetName(param),
		                  MonsterCardGrowthRank.GetText(param, upValue),
		                  baseValue,
		                  upValue,
		                  used,
		                  m_RemainPoint,
		                  (paramIndex!=(int)MonsterCardGrowthRank.Param.Siege)
		);
		
		m_StatusPointButtonList.Add(script);
	}

	/// <summary>
	/// ポイントを使用しているパラメータがあればリセットボタンを有効化する
	/// </summary>
	private void initStatusResetButton() {
		// Without a reset-all button there is nothing to update.
		if( m_AllResetButton == null ) { return; }

		// ポイントが使用されているかどうか
		bool buttonActive = false;
		for( int paramIndex=0; paramIndex<MonsterCardGrowthRank.PARAM_NUM; paramIndex++) {
			var param = (MonsterCardGrowthRank.Param)paramIndex;
			// Any parameter with points above the fixed amount enables the button, and the loop
			// stops at the first one.
			if(getUsedPoint(param) > 0) {
				buttonActive = true;
				break;
			}
		}
		
		if(buttonActive) {
			m_AllResetButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		else {
			m_AllResetButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	/// <summary>
	/// 残りポイント変更時
	/// </summary>
	private void changePointAction( RemainPoint remainPoint ) {
		// "N0" formats with group separators and no decimals, so 1234 shows as 1,234 in a culture
		// that groups with commas.
		m_StatusPointText.Text = remainPoint.GetPoint().ToString("N0");
		// The up and reset buttons are usable only while some points are spent from the pool.
		if( remainPoint.IsReset() ) {
			m_StatusUpButton.SetControlState( UIButton.CONTROL_STATE.NORMAL );
			m_StatusResetButton.SetControlState( UIButton.CONTROL_STATE.NORMAL );
		}
		else {
			m_StatusUpButton.SetControlState( UIButton.CONTROL_STATE.DISABLED );
			m_StatusResetButton.SetControlState( UIButton.CONTROL_STATE.DISABLED );
		}
	}

	/// <summary>
	/// 基礎パラメータの値を取得する
	/// </summary>
	private int getParam(MonsterCardGrowthRank.Param param) {
		// Values come from the monster's _m1000 fields, and an unmatched parameter yields 0.
		switch(param) {
		case MonsterCardGrowthRank.Param.Attack:
			return m_Monster.attack_m1000;
		case MonsterCardGrowthRank.Param.Defense:
			return m_Monster.defense_m1000;
		case MonsterCardGrowthRank.Param.Intelligence:
			return m_Monster.intelli_m1000;
		case MonsterCardGrowthRank.Param.Agility:
			return m_Monster.agility_m1000;
		case MonsterCardGrowthRank.Param.Siege:
			return m_Monster.siege_m1000;
		}
		// その他ありえない
		return 0;
	}
	/// <summary>
	/// 育成ランクの値を取得する
	/// </summary>
	private int getParamUp(MonsterCardGrowthRank.Param param) {
		switch(param) {
		case MonsterCardGrowthRank.Param.Attack:
			return m_Monster.up_attack_m1000;
		case MonsterCardGrowthRank.Param.Defense:
			return m_Monster.up_defense_m1000;
		case MonsterCardGrowthRank.Param.Intelligence:
			return m_Monster.up_intelli_m1000;
		case MonsterCardGrowthRank.Param.Agility:
			return m_Monster.up_agility_m1000;
		case MonsterCardGrowthRank.Param.Siege:
			return m_Monster.up_siege_m1000;
		}
		// その他ありえない
		return 0;
	}
	/// <summary>
	/// 使用したステータスポイントを取得する
	/// </summary>
	private int getUsedPoint(MonsterCardGrowthRank.Param param) {
		// Missing status data counts as no points used.
		if(m_Monster.statusPoint == null) {
			return 0;
		}
		int point = 0;
		switch(param) {
		case MonsterCardGrowthRank.Param.Attack:
			point = m_Monster.statusPoint.attack;
			break;
		case MonsterCardGrowthRank.Param.Defense:
			point = m_Monster.statusPoint.defense;
			break;
		case MonsterCardGrowthRank.Param.Intelligence:
			point = m_Monster.statusPoint.intelli;
			break;
		case MonsterCardGrowthRank.Param.Agility:
			point = m_Monster.statusPoint.agility;
			break;
		case MonsterCardGrowthRank.Param.Siege:
			// Siege therefore always reports 0 used.
			point = 0;
			break;
		}

		// Subtracts the fixed amount and floors the result at zero: attack 5 with _fixed 2 gives
		// 3, and attack 1 with _fixed 2 gives 0.
		point -= m_Monster.statusPoint._fixed;
		point = Math.Max( 0, point );
		return point;
	}

	/// <summary>
	/// モンスターデータ
	/// </summary>
	private SIM_Monster m_Monster = null;
	
	/// <summary>
	/// [OK] ボタンを押下します.
	/// </summary>
	private void TapButtonOk() {
		// Blocks repeat taps while the confirmation dialog is open. Cancel clears the lock; on OK
		// the window is destroyed instead.
		if (m_Lock) { return; }
		m_Lock = true;

		// 実行するデリゲートを生成、設定します.
		Action<UnitEditCommonDefine.UserData> okAction = delegate(UnitEditCommonDefine.UserData _userData) {
			// 戻る処理に追加しているものを削除
			QuitManager.UnregisterBackDelegate(CloseWindow);
			QuitManager.PopBackDelegate();

			if (m_OkAction != null) {
				// Only the first four rows' points are passed, read in list order.
				int attack_point = m_StatusPointButtonList[0].Point;
				int defense_point = m_StatusPointButtonList[1].Point;
				int intelli_point = m_StatusPointButtonList[2].Point;
				int agility_point = m_StatusPointButtonList[3].Point;
				m_OkAction(attack_point, defense_point, intelli_point, agility_point);
			}

			// OK does not call the cancel callback.
			destroyWindow();
		};
		Action<UnitEditCommonDefine.UserData> cancelAction = delegate(UnitEditCommonDefine.UserData _userData) {
			m_Lock = false;
		};

		MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);
		UnitEditCommonDefine.Wildcard widcard = new UnitEditCommonDefine.Wildcard();
		// An absent edition counts as type 0 for the displayed name.
		widcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monsterData.name, m_Monster.uniqData.awake_level, m_Monster.edition != null ? m_Monster.edition.type : 0);

		UnitEditApplicationScript.OpenOkCancelWindow( UnitEditCommonDefine.MessageType.StatusUp, okAction, cancelAction, null, widcard );

	}
	/// <summary>
	/// [リセット] ボタンを押下します.
	/// </summary>
	private void TapButtonReset() {
		// The pool and the rows are reset separately because a row's Reset leaves the pool alone;
		// nothing is sent to the server.
		m_RemainPoint.Reset();
		foreach( UnitEditStatusPointButtonScript button in m_StatusPointButtonList ) {
			button.Reset();
		}
	}

	/// <summary>
	/// [ステータスポイントリセット] ボタンを押下します.
	/// </summary>
	private void TapStatusReset() {
		// The lock is held through the server request and released on cancel, success, error or a
		// fatal response.
		if (m_Lock) { return; }
		m_Lock = true;

		// 実行するデリゲートを生成、設定します.
		Action<UnitEditCommonDefine.UserData> okAction = delegate(UnitEditCommonDefine.UserData _userData)
		{
            // 実行するデリゲートを生成、設定します.
			Action success = delegate()
			{
                InformationBarGlobalScript.pushTelop(UnitEditApplicationScript.DataBase.GetSimTelop());

				// A fresh pool is built from m_Monster.statusPoint.remain as it stands when the
				// request succeeds, and Reset fires the callback to redraw it.
				m_RemainPoint = new RemainPoint(m_Monster.statusPoint.remain, changePointAction);
				m_RemainPoint.Reset();
				// ステータスポイントを生成します
				for (int paramIndex = 0; paramIndex < MonsterCardGrowthRank.PARAM_NUM; paramIndex++)
				{
					// Existing rows are reused by index rather than recreated; initialize rewires
					// each to the new pool and sets it to zero.
					UnitEditStatusPointButtonScript button = m_StatusPointButtonList[paramIndex];

					MonsterCardGrowthRank.Param param = (MonsterCardGrowthRank.Param)paramIndex;
					int baseValue = getParam(param);
					int upValue = getParamUp(param);
					int used = getUsedPoint(param);
					button.initialize(MonsterCardGrowthRank.GetName(param),
									  MonsterCardGrowthRank.GetText(param, upValue),
									  baseValue,
									  upValue,
									  used,
									  m_RemainPoint,
									  (paramIndex != (int)MonsterCardGrowthRank.Param.Siege)
						              );
				}
				initStatusResetButton();

				m_Lock = false;
			};
			Action error = delegate()
            {
				// The failure paths only release the lock and leave the rows unchanged.
				m_Lock = false;
            };
			ServerWebRequest.ErrorDelegate fatal = delegate(ServerConst.RESPONSE_TYPE type, bool isFatal) {
				m_Lock = false;
            };
			// Constructs the reset request for this monster's u_id with the three callbacks.
			new UnitEditUpdater.MonsterStatusReset(fatal, success, error, m_Monster.uniqData.u_id);
		};
		Action<UnitEditCommonDefine.UserData> cancelAction = delegate(UnitEditCommonDefine.UserData _userData) {
			m_Lock = false;
		};
		
		MonsterDataBase.Monster monsterData = AppGlobal.GetMonster(m_Monster.m_id);
		UnitEditCommonDefine.Wildcard wildcard = new UnitEditCommonDefine.Wildcard();
		wildcard.monsterName1 = AppGlobal.GetMonsterAwakeName(monsterData.name, m_Monster.uniqData.awake_level, m_Monster.edition != null ? m_Monster.edition.type : 0);
		
		UnitEditApplicationScript.OpenOkCancelWindow(UnitEditCommonDefine.MessageType.StatusReset, okAction, cancelAction, null, wildcard );
	}
	// ------------------------------------------------------
	#endregion
}
