/*
 * Shows a town picker with one button per field name. OpenWindow hooks the back key to
 * CloseWindow, stores the callbacks and builds a shared font object. It writes each field's name
 * onto the matching button, hides buttons that have no field, then creates the frame. A town tap
 * passes its button index to the OK callback, and close or back calls the cancel callback instead.
 * Either way, the back hook is removed and this object destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// タウン選択処理スクリプト
/// </summary>
public class UnitEditTownSelectorScript : MonoBehaviour {
	// ------------------------------------------------------
	#region SerializeField
	// ------------------------------------------------------

	/** タウン選択ボタンゲームオブジェクト */
	public GameObject[] m_ButtonTownArray;
	/** 文字列描画オブジェクトのプレハブ */
	public GameObject m_SharedSystemFont2Prefab;
	/** 文字列描画スクリプト */
	public TextWriterScript m_TextWriter;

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
	public void OpenWindow(List<UnitEditFieldData>fieldDataList, Action<int> okAction, Action cancelAction) {
		// 戻る処理の最初に追加
		QuitManager.PushBackDelegate();
		// Undone in both CloseWindow and tapButtonTown before the window is destroyed.
		QuitManager.RegisterBackDelegate(CloseWindow);

		// 引数を保存します
		m_OkAction = okAction;
		m_CancelAction = cancelAction;

		// The font object is parented to this object, so it is destroyed with the window.
		m_SharedSystemFont = createSharedSystemFont(256, 256, new Vector2(256, 32));

		// ボタンのテキストを設定します
		int min = m_ButtonTownArray.Length < fieldDataList.Count ? m_ButtonTownArray.Length : fieldDataList.Count;
		for( int index=0; index<min; index++ ) {
			UnitEditCreateSystemFont.Create("Name", fieldDataList[index].GetFieldName(),
				FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, m_ButtonTownArray[index], m_SharedSystemFont, m_TextWriter);
		}
		// Called once, after the loop has created every label.
		m_TextWriter.WriteText(true);

		// ボタンのテキストの数だけしか表示しない
		// ※タウンの処理の為、消失タウンが出来た場合は作り直す必要があるのでここで処理しています。
		if( min < m_ButtonTownArray.Length ) {
			// Runs only when there are fewer fields than buttons.
			for( int index=min; index<m_ButtonTownArray.Length; index++ ) {
				m_ButtonTownArray[index].SetActive(false);
			}
		}

		// 基底ウィンドウを生成します
		instantiateBaseWindow(transform);
	}

	/// <summary>
	/// ウィンドウをクローズします.
	/// </summary>
	public void CloseWindow() {
		// 戻る処理に追加しているものを削除
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (m_CancelAction != null) {
			// Cancel and OK exclude each other: a town tap never calls this callback.
			m_CancelAction();
		}
		destroyWindow();
	}

	/// <summary>
	/// ウィンドウを破壊します.
	/// </summary>
	private void destroyWindow() {
		UnityEngine.Object.Destroy(gameObject);
	}

	// ------------------------------------------------------
	#endregion

	// ------------------------------------------------------
	#region Private Method
	// ------------------------------------------------------

	/** [OK]時に呼ぶデリゲート */
	private Action<int> m_OkAction = null;
	/** [Cancel]時に呼ぶデリゲート */
	private Action m_CancelAction = null;
	/// <summary>
	/// テキスト描画オブジェクトを生成します.
	/// </summary>
	/// <param name="textAreaSizeX">テキスト領域の幅 ( texxel 単位 )</param>
	/// <param name="textAreaSizeY">テキスト領域の高さ ( texel 単位 )</param>
	/// <param name="spriteSize">グリフ 1 個を表示する矩形のサイズ ( unity world 単位 )</param>
	/// <returns>Sprite Text</returns>
	private SharedSystemFont2Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize) {
		// Create receives the text area size in texels and the glyph size before the object is
		// parented.
		GameObject gameObject = UnityEngine.Object.Instantiate(m_SharedSystemFont2Prefab) as GameObject;
		SharedSystemFont2Script sfo = gameObject.GetComponent<SharedSystemFont2Script>();
		sfo.Create(textAreaSizeX, textAreaSizeY, spriteSize);
		gameObject.transform.parent = transform;
		gameObject.transform.position = transform.position;
		return sfo;
	}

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
		window.m_WindowSize = new Vector2( 460, 540 );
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
	/// [Town0] ボタンを押下します.
	/// </summary>
	private void TapButtonTown0() { tapButtonTown(0); }
	/// <summary>
	/// [Town1] ボタンを押下します.
	/// </summary>
	private void TapButtonTown1() { tapButtonTown(1); }
	/// <summary>
	/// [Town2] ボタンを押下します.
	/// </summary>
	private void TapButtonTown2() { tapButtonTown(2); }
	/// <summary>
	/// [Town3] ボタンを押下します.
	/// </summary>
	private void TapButtonTown3() { tapButtonTown(3); }
	/// <summary>
	/// [Town4] ボタンを押下します.
	/// </summary>
	private void TapButtonTown4() { tapButtonTown(4); }
	/// <summary>
	/// [Town5] ボタンを押下します.
	/// </summary>
	private void TapButtonTown5() { tapButtonTown(5); }
	/// <summary>
	/// [Town6] ボタンを押下します.
	/// </summary>
	private void TapButtonTown6() { tapButtonTown(6); }

	/// <summary>
	/// [Town] ボタンを押下します.
	/// </summary>
	private void tapButtonTown(int index) {
		// 戻る処理に追加しているものを削除
		QuitManager.UnregisterBackDelegate(CloseWindow);
		// Removes the back hook before the OK callback, in the same order as CloseWindow.
		QuitManager.PopBackDelegate();

		// OK 時に実行するデリゲートを実行
		if (m_OkAction != null) {
			// Hands back the button index, which matches fieldDataList's order because the labels
			// were written in that order.
			m_OkAction(index);
		}
		destroyWindow();
	}

	/// <summary>
	///  文字列描画オブジェクト（ SharedSystemFont2Script ）
	/// </summary>
	private SharedSystemFont2Script m_SharedSystemFont = null;

	// ------------------------------------------------------
	#endregion
}
