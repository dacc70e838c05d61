/*
 * Purchase confirmation dialog. Each typed variant loads a localized template and fills its own
 * placeholders ([POINT_NUM], [KEY_NAME], [KEY_NUM], [UNLOCK_NUM]). Every variant then passes
 * through OpenDialog(int, string, string), which fills [ITEM_NAME], saves the sort key and shows
 * the text. Tapping OK hands the saved key to the shop's TryBuy and closes the dialog.
 */
using UnityEngine;
using System;

using SimpleJSON;

/// <summary>
/// 購入確認ダイアログ
/// </summary>
[AddComponentMenu("Scripts/Arena/PointShop/CheckBuyDialog")]
public class ArenaCheckBuyDialog : ArenaBuyDialog {
	public ArenaPointShopApplication	parentScript;

	/// <summary>
	/// Key of the chosen entry in the shop's sorted goods list. It is saved on open so that TapOK
	/// buys the same entry the dialog described.
	/// </summary>
	protected int							numSortValue;

	public void OpenDialog(int _num_sort_value, string _message, string _string_target_name) {
		numSortValue = _num_sort_value;
		_message = _message.Replace("[ITEM_NAME]", _string_target_name);
		OpenDialog(_message);
	}

	public void OpenDialog_Normal(int _num_sort_value, string _message, int _num_use_point, string _string_target_name) {
		_message = _message.Replace("[POINT_NUM]", _num_use_point.ToString());
		OpenDialog(_num_sort_value, _message, _string_target_name);
	}

	public void OpenDialog_Debris(int _num_sort_value, string _message, string _string_key_name, int _num_use_key, string _string_target_name) {
		_message = _message.Replace("[KEY_NAME]", _string_key_name);
		_message = _message.Replace("[KEY_NUM]", _num_use_key.ToString());
		OpenDialog(_num_sort_value, _message, _string_target_name);
	}

	public void OpenDialog_NormalCommander(int _num_sort_value, int _num_use_point, string _string_target_name) {
		string message = MLTable.GetString(568);
		OpenDialog_Normal(_num_sort_value, message, _num_use_point, _string_target_name);
	}

	public void OpenDialog_NormalCommon(int _num_sort_value, int _num_use_point, string _string_target_name) {
		string message = MLTable.GetString(572);
		OpenDialog_Normal(_num_sort_value, message, _num_use_point, _string_target_name);
	}

	public void OpenDialog_DebrisFirst(int _num_sort_value, string _string_key_name, int _num_use_key, string _string_target_name, int _num_total_open) {
		string message = MLTable.GetString(583);
		// The unlock count is filled here; OpenDialog_Debris then fills the key name and key
		// count.
		message = message.Replace("[UNLOCK_NUM]", _num_total_open.ToString());
		OpenDialog_Debris(_num_sort_value, message, _string_key_name, _num_use_key, _string_target_name);
	}

	public void OpenDialog_DebrisCommon(int _num_sort_value, string _string_key_name, int _num_use_key, string _string_target_name) {
		string message = MLTable.GetString(596);
		OpenDialog_Debris(_num_sort_value, message, _string_key_name, _num_use_key, _string_target_name);
	}

	/// <summary>
	/// While the dialog is open, the back key closes it. CloseDialogFinalize removes the
	/// registration, so the handler does not stay behind after the dialog is gone.
	/// </summary>
	public override void OpenDialogInitialize() {
		// CloseAllDialog登録
		QuitManager.RegisterBackDelegate(CloseDialog);
	}

	public override void CloseDialogFinalize() {
		// CloseAllDialog登録解除
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}

	/// <summary>
	/// TryBuy sends the purchase request and clears and locks the shop view; then this dialog
	/// closes.
	/// </summary>
	private void TapOK() {
		parentScript.TryBuy(numSortValue);
		CloseDialog();
	}
}
