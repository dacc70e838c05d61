/*
 * Opens a generic OK/Cancel dialog as a child of this object for one of two skill-deletion
 * messages, and sends each button to a caller-supplied action before destroying itself. While the
 * dialog exists it holds a back-button slot: OpenWindow pushes the slot and registers TapCancel,
 * and OnDestroy unregisters and pops it, so the back key acts as Cancel.
 */
using UnityEngine;
using System;

public class MonsterCardMessageWindowScript : MonoBehaviour
{
	private Action m_OkAction;
	private Action m_CancelAction;

	private GameObject m_GenericWindow;

	public void OpenWindow(MonsterCardWindowCommonDefine.MessageType messageType, Action okAction, Action cancelAction, string skillName)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapCancel);

		this.m_OkAction = okAction;
		this.m_CancelAction = cancelAction;

		UnityEngine.Object obj = ResourceManager.Load("Window/GenericWindow");
		this.m_GenericWindow = (UnityEngine.Object.Instantiate(obj) as GameObject);
		this.m_GenericWindow.transform.parent = base.transform;
		this.m_GenericWindow.transform.position = base.transform.position;

		string text = string.Empty;
		switch (messageType)
		{
		case MonsterCardWindowCommonDefine.MessageType.Delete1:
			// The first message puts the skill name in its [SKILL_01] placeholder; an unlisted
			// type leaves the text empty.
			text = MLTable.GetString(280).Replace("[SKILL_01]", skillName); // Do you want to delete the skill?
			break;
		case MonsterCardWindowCommonDefine.MessageType.Delete2:
			text = MLTable.GetString(281); // Deletion of skills cannot be undone. Continue?
			break;
		}

		GenericWindow genericWindow = this.m_GenericWindow.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(552.0f, 330.0f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL;
		genericWindow.m_IsCloseButton = false;
		genericWindow.m_Text = text;

		// cancel
		UIButton cancelButton = m_GenericWindow.transform.FindChild("CancelButton").GetComponent<UIButton>();
		// The buttons call these methods by their name strings, so renaming TapCancel or TapOk
		// breaks them without a compile error.
		cancelButton.scriptWithMethodToInvoke = this;
		cancelButton.methodToInvoke = "TapCancel";

		// ok
		UIButton okButton = m_GenericWindow.transform.FindChild("OkButton").GetComponent<UIButton>();
		okButton.scriptWithMethodToInvoke = this;
		okButton.methodToInvoke = "TapOk";

		// font
		SimpleSpriteSystemFont systemFont = this.m_GenericWindow.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		systemFont.m_TextAreaSize = new Vector2(512.0f, 256.0f);
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
	}

	private void TapCancel()
	{
		if (this.m_CancelAction != null)
		{
			// The action runs before Destroy, which Unity carries out later in the frame, so
			// during the action this window still exists.
			this.m_CancelAction();
		} 
		Destroy(gameObject);
	}
	
	private void TapOk()
	{
		if (this.m_OkAction != null)
		{
			this.m_OkAction();
		} 
		Destroy(gameObject);
	}
}
