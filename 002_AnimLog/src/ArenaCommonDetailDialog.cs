/*
 * Detail dialog that sets its title row, lays out the multi-line message through the base class
 * and opens. While it is open, the back key closes it.
 */
using UnityEngine;

using SimpleJSON;

/// <summary>
/// 共通詳細ダイアログ
/// </summary>
[AddComponentMenu("Scripts/Arena/PointShop/CommonDetailDialog")]
public class ArenaCommonDetailDialog : ArenaBuyDialog {
	public SystemText_Active2Script		textTitle;

	/// <summary>
	/// Open this instance.
	/// </summary>
	public void OpenDialog(string _string_title, string _string_message) {
		textTitle.Text = _string_title;
		OpenDialog(_string_message);
	}

	public override void OpenDialogInitialize() {
		// CloseAllDialog登録
		QuitManager.RegisterBackDelegate(CloseDialog);
	}

	public override void CloseDialogFinalize() {
		// CloseAllDialog登録解除
		QuitManager.UnregisterBackDelegate(CloseDialog);
	}
}
