/*
 * Shows a sort-settings dialog that lists one key and one order for each entry of a
 * caller-supplied SortInfo array, and hands that array back through an OK or Cancel callback.
 * OpenWindow must run first: it hooks the back key to TapCancel, stores the array and callbacks,
 * fills the labels, then builds the GenericWindow child. Tapping an entry opens a separate key
 * selector, whose prefab is loaded once in Awake. m_Lock lets only one key selector be open at a
 * time, and its OK callback writes the picked key and order and redraws the labels. TapOk and
 * TapCancel remove the back-key hook and destroy this object.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// ソート選択処理スクリプト
/// </summary>
public class UnitEditSortSelectorScript : MonoBehaviour {
	// ------------------------------------------------------
	#region SerializeField
	// ------------------------------------------------------

	/** ソートキー用テキストUI */
	public SpriteText[] m_SortKeyTextArray;
	/** ソート順用テキストUI */
	public SpriteText[] m_SortOrderTextArray;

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


	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Private Field
	// ------------------------------------------------------

	/** ソート情報配列 */
	private UnitEditCommonDefine.SortInfo[] m_SortInfoArray = null;
	/** [OK] 時に呼ばれるデリゲート */
	private Action<UnitEditCommonDefine.SortInfo[]> m_OkAction = null;
	/** [Cancel] 時に呼ばれるデリゲート */
	private Action<UnitEditCommonDefine.SortInfo[]> m_CancelAction = null;

	/** ウィンドウのリソースオブジェクト */
	private UnityEngine.Object m_WindowResource = null;
	/** タップしてプレファブ化された画面が開いてるか */
	private bool m_Lock = false;

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Public Method
	// ------------------------------------------------------

	/// <summary>
	/// ウィンドウをオープンすします.
	/// </summary>
	public void OpenWindow(
			UnitEditCommonDefine.SortInfo[] sortInfoArray,
			Action<UnitEditCommonDefine.SortInfo[]> okAction,
			Action<UnitEditCommonDefine.SortInfo[]> cancelAction
			) {
		// 戻る処理の最初に追加
		QuitManager.PushBackDelegate();
		// The back key now runs TapCancel; TapOk and TapCancel each unregister it and pop the
		// pushed entry, undoing these two calls in reverse order.
		QuitManager.RegisterBackDelegate(TapCancel);

		// 引数を保存します
		m_SortInfoArray = sortInfoArray;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;

		// テキスト情報の更新
		updateText();

		// 基底ウィンドウを生成します
		instantiateWindow();
	}

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Private Method
	// ------------------------------------------------------

	/// <summary>
	/// このスクリプトを所有するゲームオブジェクトにプレファブを引用
	/// </summary>
	private void Awake() {
		// Loaded once here and instantiated again on every tapEditSort call.
		m_WindowResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditSortKeySelectorPrefab");
	}

	/// <summary>
	/// ウィンドウのプレファブを生成し、子オブジェクトにします.
	/// </summary>
	private void instantiateWindow() {
		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		GameObject child = UnityEngine.Object.Instantiate(prefab) as GameObject;
		// Parented to this object, so Destroy(gameObject) in TapOk or TapCancel also removes the
		// window.
		child.transform.parent = transform;
		child.transform.position = transform.position;

		GenericWindow window = child.GetComponent<GenericWindow>();
		window.m_WindowSize = new Vector2( 828, 495 );
		window.m_IsBgPlate = true;
		window.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		window.m_IsCloseButton = false;
		window.m_Text = string.Empty;

		// [Cancel] ボタンの設定
		UIButton buttonCancel = child.transform.FindChild("CancelButton").GetComponent<UIButton>();
		buttonCancel.scriptWithMethodToInvoke = this;
		// The button stores its handler as a name string, so this must match the TapCancel method
		// name; the same holds for "TapOk" below.
		buttonCancel.methodToInvoke = "TapCancel";

		// [Ok] ボタンの設定
		UIButton buttonOk = child.transform.FindChild("OkButton").GetComponent<UIButton>();
		buttonOk.scriptWithMethodToInvoke = this;
		buttonOk.methodToInvoke = "TapOk";
	}

	/// <summary>
	/// テキスト情報を更新します.
	/// </summary>
	private void updateText() {
		// Both text arrays are indexed by the sort entry's position, so each needs at least as
		// many elements as m_SortInfoArray; with three entries, labels 0 to 2 are filled.
		for(int i=0; i<m_SortInfoArray.Length; i++) {
			UnitEditCommonDefine.SortInfo sortInfo = m_SortInfoArray[i];
			m_SortKeyTextArray[i].Text = UnitEditSortKeySelectorScript.GetText(sortInfo.Key);
			m_SortOrderTextArray[i].Text = UnitEditSortKeySelectorScript.GetText(sortInfo.Order);
		}
	}

	/// <summary>
	/// ソートの変更処理を実行します.
	/// </summary>
	private void tapEditSort(int index) {
		// Ignores taps while a key selector is already open; only that selector's OK or Cancel
		// callback clears the lock.
		if (m_Lock) { return; }
		m_Lock = true;

		UnityEngine.Object obj = UnityEngine.Object.Instantiate(m_WindowResource) as UnityEngine.Object;
		GameObject prefab = obj as GameObject;
		SceneManager.AppendSceneRoot(prefab);
		UnitEditSortKeySelectorScript script = prefab.GetComponent<UnitEditSortKeySelectorScript>();

		Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> okAction = delegate(UnitEditCommonDefine.SortKey key, UnitEditCommonDefine.SortOrder order) {
			// Takes the entry at the captured index, assigns the chosen key and order to it, and
			// redraws every label through updateText.
			var sortInfo = m_SortInfoArray[index];
			sortInfo.Key = key;
			sortInfo.Order = order;
			updateText();

			m_Lock = false;
		};
		Action<UnitEditCommonDefine.SortKey, UnitEditCommonDefine.SortOrder> cancelAction = delegate(UnitEditCommonDefine.SortKey key, UnitEditCommonDefine.SortOrder order) {
			m_Lock = false;
		};

		var baseSortInfo = m_SortInfoArray[index];
		// The selector receives the entry's current key and order along with the two
		// lock-releasing callbacks.
		script.OpenWindow(baseSortInfo.Key, baseSortInfo.Order, okAction, cancelAction);
	}

	/// <summary>
	/// [EditSort1] ボタンを押下します.
	/// </summary>
	private void TapEditSort1() { tapEditSort(0); }
	/// <summary>
	/// [EditSort2] ボタンを押下します.
	/// </summary>
	private void TapEditSort2() { tapEditSort(1); }
	/// <summary>
	/// [EditSort3] ボタンを押下します.
	/// </summary>
	private void TapEditSort3() { tapEditSort(2); }

	/// <summary>
	/// [Cancel] ボタンを押下します.
	/// </summary>
	private void TapCancel() {
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();

		if (m_CancelAction != null) {
			// Cancel hands back the same array reference OpenWindow received, not a copy taken at
			// open time.
			m_CancelAction(m_SortInfoArray);
		}
		UnityEngine.Object.Destroy(gameObject);
	}
	/// <summary>
	/// [Ok] ボタンを押下します.
	/// </summary>
	private void TapOk() {
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();

		if (m_OkAction != null) {
			// The stored array is passed to the OK callback before this object is destroyed.
			m_OkAction(m_SortInfoArray);
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	// ------------------------------------------------------
	#endregion
}
