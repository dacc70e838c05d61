using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the alliance screens. Start keeps input locked while InitItems fills the screen, then
/// fades it in; TapMenu opens the footer's other-menu, whose window is kept in m_OuterUI.
/// </summary>
[AddComponentMenu("")]
public class AllianceAppBaseScript : AllianceSceneBaseScript
{
	// NetAccessScriptへのリンク
	public ShopNetAccessScript	m_NetAccess;
	// 入力ロック用
	public UIManager			m_uiManager;
	// 別画面へ遷移するときに使用するメニュー
	protected GameObject		m_OuterUI;

	public virtual void Start()
	{
		StartCoroutine(CoStart());
	}

	private IEnumerator CoStart()
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		yield return StartCoroutine(InitItems());

		// The screen came in blacked out by the previous scene's WaitFadeOut.
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	/// <summary>
	/// Fills the screen from the server data; the fade-in waits until it ends.
	/// </summary>
	protected virtual IEnumerator InitItems()
	{
		yield break;
	}

	public virtual void TapMenu()
	{
		// A second tap while the menu is open does nothing.
		if (m_OuterUI != null) {
			return;
		}

		UICommon common = GetComponent<UICommon>();
		if (common) {
			common.PushOtherButton();
		}
		m_OuterUI = GameObject.Find("OtherFolder(Clone)");
	}

	/// <summary>
	/// Lets a panel of the screen move to another scene through the screen's own fade-out.
	/// </summary>
	public void RequestChangeScene(string next_scene)
	{
		NextScene(next_scene);
	}
}
