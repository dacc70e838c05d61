/*
 * Purchase result dialog. Each variant picks a localized template by id, replaces [ITEM_NAME] with
 * the bought goods' name and shows it through the base line layout. GetServerMessage chooses the
 * variant from the buy reply.
 */
using UnityEngine;

using SimpleJSON;

/// <summary>
/// 購入結果ダイアログ
/// </summary>
[AddComponentMenu("Scripts/Arena/PointShop/ResultBuyDialog")]
public class ArenaResultBuyDialog : ArenaBuyDialog {
	public void OpenDialog(ushort _num_text_id, string _string_name) {
		string message = MLTable.GetString(_num_text_id);
		message = message.Replace("[ITEM_NAME]", _string_name);
		OpenDialog(message);
	}
	public void OpenDialogCommon(string _string_name) {
		OpenDialog(573, _string_name);
	}
	public void OpenDialogNormalCommander (string _string_name) {
		OpenDialog(569, _string_name);
	}
	public void OpenDialogDebrisFirst(string _string_name) {
		OpenDialog(584, _string_name);
	}
	public void OpenDialogTicket(string _string_name) {
		OpenDialog(660, _string_name);
	}

	/// <summary>
	/// While the result is shown, the back key closes it, and CloseDialogFinalize removes that
	/// registration.
	/// </summary>
	public override void OpenDialogInitialize() {
		// CloseAllDialog登録
		QuitManager.RegisterBackDelegate(CloseDialog);
	}

	public override void CloseDialogFinalize() {
		// CloseAllDialog登録解除
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}
}
