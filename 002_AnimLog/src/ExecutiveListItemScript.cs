/*
 * List row for one executive in the hiring list, showing price, state and hire or dismiss buttons.
 * Setup stores the callbacks and data, fills the fixed fields from officer master data and calls
 * Update once. Unity then calls Update every frame while the component is enabled, comparing the
 * contract and standby limits with the current time to choose CONTRACT, STANDBY or POSSIBLE.
 * Buttons, price and colour are rebuilt only when that state changes, but the remaining-time text
 * is rewritten on every call. The tap handlers pass the stored executive id to the callbacks given
 * to Setup.
 */
using UnityEngine;
using System;

[AddComponentMenu("Scripts/Executive/ListItem")]
/// <summary>
/// 幹部リスト項目クラス
/// </summary>
public class ExecutiveListItemScript : EmployItemScript {
	/// <summary>
	/// デリゲート：幹部詳細
	/// </summary>
	public delegate void DelegateDetail(int _num_executive_id);

	/// <summary>
	/// デリゲート：雇用
	/// </summary>
	public delegate void DelegateEmploy(int _num_executive_id);

	/// <summary>
	/// デリゲート：解雇
	/// </summary>
	public delegate void DelegateDismiss(int _num_executive_id);

	/// <summary>
	/// デリゲート：新規に待機中になった
	/// </summary>
	public delegate void DelegateNewStandby(int _num_executive_id);

	/// <summary>
	/// 状態
	/// </summary>
	public enum STATE : int {
		/// <summary>
		/// NONE is only the value Setup resets to. Update never chooses it, so the first Update
		/// after Setup always counts as a change.
		/// </summary>
		NONE = -1,		///< なし
		POSSIBLE = 0,	///< 雇用可能
		CONTRACT,		///< 雇用中
		STANDBY,		///< 待機中（別の幹部が雇用中）
		MAX,			///< 最大値
	}

	/// <summary>
	/// 価格
	/// </summary>
	[SerializeField]
	protected SpriteText textPrice;

	/// <summary>
	/// 状態
	/// </summary>
	[SerializeField]
	protected SpriteText textState;

	/// <summary>
	/// 雇用ボタン
	/// </summary>
	[SerializeField]
	protected UIButton buttonEmploy;

	/// <summary>
	/// 解雇ボタン
	/// </summary>
	[SerializeField]
	protected UIButton buttonDismissal;

	/// <summary>
	/// デリゲート：雇用
	/// </summary>
	protected DelegateEmploy delegateEmploy;

	/// <summary>
	/// デリゲート：解雇
	/// </summary>
	protected DelegateDismiss delegateDismissal;

	/// <summary>
	/// デリゲート：詳細表示
	/// </summary>
	protected DelegateDetail delegateDetail;

	/// <summary>
	/// デリゲート：新規に待機状態となった
	/// </summary>
	protected DelegateNewStandby delegateNewStandby = null;

	/// <summary>
	/// 幹部ID
	/// </summary>
	protected int numExecutiveID;

	/// <summary>
	/// 価格
	/// </summary>
	protected int numPrice;

	/// <summary>
	/// レアリティ
	/// </summary>
	protected int numRarity;

	/// <summary>
	/// 状態
	/// </summary>
	protected STATE enumState;

	/// <summary>
	/// 幹部データ
	/// </summary>
	protected SIM_Executive dataExecutive;


	/// <summary>
	/// 価格の取得
	/// </summary>
	/// <returns>価格</returns>
	public override int GetPrice() {
		// After Setup this is the state-weighted value computed in Update, not the raw price shown
		// on the row.
		return this.numPrice;
	}

	/// <summary>
	/// レアリティの取得
	/// </summary>
	/// <returns>レアリティ</returns>
	public override int GetNumRarity() {
		return this.numRarity;
	}

	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="_num_executive_id">幹部ID</param>
	/// <param name="_data_executive">幹部データ</param>
	/// <param name="_delegate_detail">詳細表示デリゲート</param>
	/// <param name="_delegate_employ">雇用デリゲート</param>
	/// <param name="_delegate_dismiss">解雇デリゲート</param>
	/// <param name="_delegate_standby">待機状態へ移行通知</param>
	public void Setup(int _num_executive_id, SIM_Executive _data_executive, DelegateDetail _delegate_detail, DelegateEmploy _delegate_employ, DelegateDismiss _delegate_dismiss, DelegateNewStandby _delegate_standby) {
		OfficerDataBase.Officer officer = AppGlobal.GetOfficer(_num_executive_id);
		// numEffectID needs at least one entry; with an empty array, the index 0 access throws.
		OfficerEffectDataBase.OfficerEffect officerEffect = AppGlobal.GetOfficerEffect(_data_executive.numEffectID[0]);	// とりあえず、最初の効果だけを検出する

		// デリゲート
		this.delegateEmploy = _delegate_employ;
		this.delegateDismissal = _delegate_dismiss;
		this.delegateDetail = _delegate_detail;
		this.delegateNewStandby = _delegate_standby;

		this.numExecutiveID = _num_executive_id;
		this.numPrice = _data_executive.numPrice;
		this.numRarity = officer.rarity;
		this.enumState = STATE.NONE;
		this.dataExecutive = _data_executive;

		SetupName(_data_executive.textName);
		SetupJob(officer.post_name);
		SetupRarity(Report.GetRarity(this.numRarity));
		SetupCommand(officerEffect.name);
		SetupCardIllust(officer.t_id);
		
		// Running Update here fills the state-dependent parts immediately instead of waiting for
		// the next frame.
		Update();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update() {
		// Contract is checked before standby, so a row with both limits in the future counts as
		// CONTRACT.
		bool isUpdate = false;
		// 現在の雇用状態を確認
		if (ServerWebAccessMain.GetSecondsFromCurrent(this.dataExecutive.secondContractLimit) > 0) {
			// 雇用中
			if (this.enumState != STATE.CONTRACT) {
				isUpdate = true;
				this.enumState = STATE.CONTRACT;
			}
		} else if (ServerWebAccessMain.GetSecondsFromCurrent(this.dataExecutive.secondStandbyLimit) > 0) {
			// 待機中
			if (this.enumState != STATE.STANDBY) {
				isUpdate = true;
				this.enumState = STATE.STANDBY;
				// delegateNewStandby fires only on entering STANDBY, including the first Update
				// after Setup. It is called without a null check, so Setup needs a callback for
				// it.
				this.delegateNewStandby(this.numExecutiveID);
			}
		} else {
			// 雇用可能
			if (this.enumState != STATE.POSSIBLE) {
				isUpdate = true;
				this.enumState = STATE.POSSIBLE;
			}
		}

		// On a change, the stored price becomes state * 10000 + base price. A base of 500 gives
		// 500 when POSSIBLE, 10500 in CONTRACT and 20500 in STANDBY, so GetPrice orders rows by
		// state first while base prices stay below 10000.
		if (isUpdate) {
			// 変更処理
			this.numPrice = (int)this.enumState * 10000 + dataExecutive.numPrice;

			Color color;
			// In CONTRACT, the price is hidden and only the dismiss button shows; in the other
			// states, the base price and the hire button show.
			if (this.enumState == STATE.CONTRACT) {
				// 価格を非表示
				this.textPrice.gameObject.SetActive(false);
				// 解雇ボタンを表示
				this.buttonEmploy.gameObject.SetActive(false);
				this.buttonDismissal.gameObject.SetActive(true);
				color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.YELLOW);
			} else {
				// 価格を表示
				this.textPrice.gameObject.SetActive(true);
				this.textPrice.Text = this.dataExecutive.numPrice.ToString();
				// 解雇ボタンを非表示
				this.buttonDismissal.gameObject.SetActive(false);
				this.buttonEmploy.gameObject.SetActive(true);
				if (this.enumState == STATE.POSSIBLE) {
					// When hiring is possible, canBuy decides both whether the hire button works
					// and whether the label is the white recruit-possible text or the red
					// rare-coin shortage text.
					this.buttonEmploy.controlIsEnabled = dataExecutive.canBuy;
					if (dataExecutive.canBuy) {
						color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.WHITE);
						this.textState.Text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_RECRUIT_POSSIBLE);
					} else {
						color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.RED);
						this.textState.Text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_RECRUIT_SHORTAGE_RARE_COIN);
					}
				} else {
					// In STANDBY the text is blue and the hire button is disabled, whatever canBuy
					// says.
					color = CommonMenuTextColor.GetColor(CommonMenuTextColor.FONT_COLOR.BLUE);
					this.buttonEmploy.controlIsEnabled = false;
				}
			}
			this.textState.Color = color;
		}

		// 常に更新
		if (this.enumState == STATE.CONTRACT) {
			// The time text empties [WORLD_01], fills [WORLD_02] with the remaining time, and goes
			// under the state label on a second line.
			long second = ServerWebAccessMain.GetSecondsRemaining(this.dataExecutive.secondContractLimit);
			string text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_UNTIL_EMPLOY);
			text = text.Replace("[WORLD_01]", string.Empty);
			text = text.Replace("[WORLD_02]", ServerWebAccessMain.GetStringFromSecondToDay(second));
			text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_STATE_CONTRACT) + "\n" + text;
			this.textState.Text = text;
		} else if (this.enumState != STATE.POSSIBLE) {
			// The state here is STANDBY, because NONE never remains after an Update; the countdown
			// uses the standby limit.
			long second = ServerWebAccessMain.GetSecondsRemaining(this.dataExecutive.secondStandbyLimit);
			string text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_UNTIL_EMPLOY);
			text = text.Replace("[WORLD_01]", string.Empty);
			text = text.Replace("[WORLD_02]", ServerWebAccessMain.GetStringFromSecondToDay(second));
			text = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_STATE_STANDBY) + "\n" + text;
			this.textState.Text = text;
		}
	}

	/// <summary>
	/// 雇用のタップ
	/// </summary>
	protected void TapEmploy() {
		this.delegateEmploy(this.numExecutiveID);
	}

	/// <summary>
	/// 解雇のタップ
	/// </summary>
	protected void TapDismissal() {
		this.delegateDismissal(this.numExecutiveID);
	}

	/// <summary>
	/// イラストのタップ
	/// </summary>
	protected void TapIllust() {
		this.delegateDetail(this.numExecutiveID);
	}
}
