/*
 * Shows a generic window with multi-line text and either OK or OK/Cancel buttons, parented under
 * this object. Both public OpenWindow overloads store their callbacks and then call the private
 * overload, which hooks the back key to TapCancel and wires the buttons by method name. TapOk and
 * TapCancel undo the back-key hook in reverse order, run the stored callbacks with m_UserData and
 * destroy this whole object, so each instance serves one window.
 */
using UnityEngine;
using System;

public class UnitEditMultilineWindowScript : MonoBehaviour
{
	private Action<UnitEditCommonDefine.UserData> m_OkAction;
	private Action<UnitEditCommonDefine.UserData> m_CancelAction;
	private Action m_OkNoData;
	private UnitEditCommonDefine.UserData m_UserData;

	private GameObject m_GenericWindow;

	public ReportTextAreaSystemScript m_TextArea;

#region ウィンドウ表示

	//--------------------------------------------------
	// 選択ウィンドウ
	//--------------------------------------------------
	public void OpenWindow(
		string message,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData)
	{
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		m_UserData = userData;

		OpenWindow(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
	}

	//--------------------------------------------------
	// OKウィンドウ
	//--------------------------------------------------
	public void OpenWindow(
		string message,
		Action action)
	{
		m_OkNoData = action;
		// This overload stores no cancel action, so the back key still runs TapCancel but only
		// closes the window and does not call action.
		OpenWindow(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
	}

	//--------------------------------------------------
	// 表示処理
	//--------------------------------------------------
	private void OpenWindow(string message, GenericWindow.WINDOW_BUTTON_TYPE button_type)
	{
		//--------------------------------------------------
		// キー登録
		//--------------------------------------------------
		QuitManager.PushBackDelegate();

		// PushBackDelegate comes first, and both tap handlers unregister TapCancel before popping,
		// so the QuitManager pushes and pops stay paired.
		QuitManager.RegisterBackDelegate(TapCancel);

		//--------------------------------------------------
		// 表示
		//--------------------------------------------------
		UnityEngine.Object prefab = ResourceManager.Load("Window/GenericWindow");
		m_GenericWindow = Instantiate(prefab) as GameObject;
			
		m_GenericWindow.transform.parent = transform;
		m_GenericWindow.transform.position = transform.position;
		
		Vector2 WINDOW_SIZE = new Vector2(640, 480);
		GenericWindow window = m_GenericWindow.GetComponent<GenericWindow>();
		window.m_WindowSize = WINDOW_SIZE;
		window.m_IsBgPlate = true;
		window.m_ButtonType = button_type;
		window.m_IsCloseButton = false;
		
        //--------------------------------------------------

		if (button_type == GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL) {
			// The Cancel button is wired only for the two-button layout; the OK button is wired in
			// both layouts.
			UIButton cancelButton = m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
			cancelButton.scriptWithMethodToInvoke = this;
			cancelButton.methodToInvoke = "TapCancel";
		}

		UIButton okButton = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";

		message = HTMLUtility.ProcessNewLine(message);
		// The text goes through HTMLUtility.ProcessNewLine before the split on '\n', so "A\nB"
		// becomes two entries in m_TextArea.Texts.
		m_TextArea.Texts = message.Split(new char[] { '\n' });
	}
	
#endregion

#region イベント
	
	//--------------------------------------------------
	// Cancel処理
	//--------------------------------------------------
	private void TapCancel()
	{
		// デリゲートの削除
		QuitManager.UnregisterBackDelegate(TapCancel);

		QuitManager.PopBackDelegate();

		if (m_CancelAction != null)
		{
			m_CancelAction(m_UserData);
		}

		Destroy(gameObject);
	}

	//--------------------------------------------------
	// Ok処理
	//--------------------------------------------------
	private void TapOk()
	{
		// デリゲートの削除
		QuitManager.UnregisterBackDelegate(TapCancel);

		QuitManager.PopBackDelegate();

		if (m_OkAction != null)
		{
			m_OkAction(m_UserData);
		}

		// If both m_OkAction and m_OkNoData are set on this instance, both run, and the one that
		// takes data runs first.
		if (m_OkNoData != null)
		{
			m_OkNoData();
		}

		Destroy(gameObject);
	}
	
#endregion
	
}
