using System;
using UnityEngine;

/// <summary>
/// The translation window ("Window/LanguageSelector"): two rows of language buttons, the language
/// a text is written in and the one to translate it to. OK and Cancel both close the window and
/// hand over the two chosen language ids (GameDef.LANGUAGE_*, also MLTable.Language).
/// </summary>
public class LanguageSelectorScript : MonoBehaviour
{
	// The choices of each row, one radio button a language, in language id order (JA 0 ... PT 8).
	public UIRadioBtn[]	m_FromButtons = new UIRadioBtn[0];
	public UIRadioBtn[]	m_ToButtons = new UIRadioBtn[0];

	private Action<int, int> m_OkAction;
	private Action<int, int> m_CancelAction;

	/// <summary>
	/// The target row starts on the player's language and the source row on the first language.
	/// The back key acts as Cancel while the window is open.
	/// </summary>
	public void OpenWindow(Action<int, int> okAction, Action<int, int> cancelAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapCancel);

		m_OkAction = okAction;
		m_CancelAction = cancelAction;

		select(m_FromButtons, GameDef.LANGUAGE_JA);
		select(m_ToButtons, (int)MLTable.GetLanguage());
	}

	private static void select(UIRadioBtn[] buttons, int language)
	{
		for(int i = 0; i < buttons.Length; i++) {
			if(buttons[i] != null) {
				buttons[i].Value = (i == language);
			}
		}
	}

	// The language of the button turned on in the row (the first language if none is).
	private static int selected(UIRadioBtn[] buttons)
	{
		for(int i = 0; i < buttons.Length; i++) {
			if(buttons[i] != null && buttons[i].Value) {
				return i;
			}
		}
		return GameDef.LANGUAGE_JA;
	}

	private void TapOk()
	{
		close(m_OkAction);
	}

	private void TapCancel()
	{
		close(m_CancelAction);
	}

	// Undoes OpenWindow's back-key frame, destroys the window, then calls the action.
	private void close(Action<int, int> action)
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		Destroy(gameObject);

		if(action != null) {
			action(selected(m_FromButtons), selected(m_ToButtons));
		}
	}
}
