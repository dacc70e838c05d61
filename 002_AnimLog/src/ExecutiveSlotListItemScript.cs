using System;
using UnityEngine;

/// <summary>
/// Slot row that shows either an empty slot that can be picked or an officer already placed there.
/// </summary>
[AddComponentMenu("Scripts/Executive/SlotListItem")]
/// <summary>
/// スロットリスト用項目クラス
/// </summary>
public class ExecutiveSlotListItemScript : MonoBehaviour {
	/// <summary>
	/// デリゲート：選択
	/// </summary>
	public delegate void DelegateSelect(int _num_slot_id);

	/// <summary>
	/// デリゲート：詳細表示
	/// </summary>
	public delegate void DelegateDetail(int _num_executive_id);

	/// <summary>
	/// カードスプライト
	/// </summary>
	[SerializeField]
	protected SimpleSprite spriteCard;

	/// <summary>
	/// スロット名文字列
	/// </summary>
	[SerializeField]
	protected SpriteText textSlotName;

	/// <summary>
	/// 状態文字列
	/// </summary>
	[SerializeField]
	protected SpriteText textState;

	/// <summary>
	/// 土台ボタン
	/// </summary>
	[SerializeField]
	protected UIStateToggleBtn buttonPlate;

	/// <summary>
	/// スロットID
	/// </summary>
	[HideInInspector]
	public int numSlotID;

	/// <summary>
	/// 幹部ID（キャラ詳細ダイアログを使用する場合、現在の選択値）
	/// </summary>
	protected int numExecutiveID;

	/// <summary>
	/// デリゲート：選択
	/// </summary>
	protected DelegateSelect delegateSelect;

	/// <summary>
	/// デリゲート：詳細表示
	/// </summary>
	protected DelegateDetail delegateDetail;


	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="_num_slot_id">スロットID</param>
	/// <param name="_delegate_select">ロットセット用のデリゲート</param>
	/// <param name="_is_valid_select">選択可能か</param>
	public void Setup(int _num_slot_id, DelegateSelect _delegate_select, bool _is_valid_select) {
		this.numSlotID = _num_slot_id;
		this.delegateSelect = _delegate_select;
		this.delegateDetail = null;

		// セットアップ
		string textState = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_NONE_SLOT);
		// An empty slot uses texture id 20000000 as its card image and never sets numExecutiveID.
		Setup(20000000, _num_slot_id, textState, _is_valid_select);
	}

	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="_num_executive_id">幹部ID</param>
	/// <param name="_num_slot_id">スロットID</param>
	/// <param name="_delegate_detail">詳細表示用デリゲート</param>
	public void Setup(int _num_executive_id, int _num_slot_id, DelegateDetail _delegate_detail) {
		OfficerDataBase.Officer officer = AppGlobal.GetOfficer(_num_executive_id);

		this.numSlotID = _num_slot_id;
		this.numExecutiveID = _num_executive_id;
		// Rows showing a placed officer cannot be selected; only the illustration tap opens
		// details.
		this.delegateSelect = null;
		this.delegateDetail = _delegate_detail;

		string textState = MLTable.GetString((ushort)MLTable.ID.EXECUTIVE_STATE_CONTRACT);

		Setup(officer.t_id, _num_slot_id, textState, false);
	}

	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="_texture_id">テクスチャ番号</param>
	/// <param name="_num_slot_id">現在のスロット番号</param>
	/// <param name="_text_state">状態を表すテキスト</param>
	/// <param name="_is_valid_select">選択できるかどうか</param>
	protected void Setup(int _texture_id, int _num_slot_id, string _text_state, bool _is_valid_select) {
		// Both public overloads end here, so the image, label and button state are always set
		// together.
		EmployItemScript.SetupCardIllust(this.spriteCard, _texture_id);
		// スロット番号を現在の表示用番号である現番号+1表示にする
		this.textSlotName.Text = MLTable.GetString((ushort)MLTable.ID.COMMON_SLOT_LABEL).Replace("[SLOT_01]", (_num_slot_id + 1).ToString());

		this.textState.Text = _text_state;

		// ボタン状態
		this.buttonPlate.controlIsEnabled = _is_valid_select;
		// The toggle names must match states defined on the button.
		if (_is_valid_select) {
			this.buttonPlate.SetToggleState("Normal");
		} else {
			this.buttonPlate.SetToggleState("Disable");
		}
	}

	/// <summary>
	/// 選択状態の切り替え
	/// </summary>
	/// <param name="_is_select">選択状態にするかどうか</param>
	public void ChangeSelect(bool _is_select) {
		if (_is_select) {
			// 選択状態
			this.buttonPlate.SetToggleState("Active");
		} else {
			// 通常状態
			this.buttonPlate.SetToggleState("Normal");
		}
	}

	/// <summary>
	/// 土台のタップ
	/// </summary>
	protected void TapPlate() {
		// 設定
		if (this.delegateSelect != null) {
			// Selection is shown even without a delegate, since ChangeSelect runs regardless.
			this.delegateSelect(this.numSlotID);
		}

		// 選択状態へ
		ChangeSelect(true);
	}

	/// <summary>
	/// イラストのタップ
	/// </summary>
	protected void TapIllust() {
		// 詳細
		if (this.delegateDetail != null) {
			this.delegateDetail(this.numExecutiveID);
		}
	}
}
