using UnityEngine;
using System.Collections;

/// <summary>
/// The shared part of the arena's raid, trial and debris raid list screens (RaidListApplicationScript,
/// TrialListApplicationScript, DebrisRaidListApplicationScript): the list is asked once, each entry becomes a row
/// (a copy of m_ListItem, a list item that is tapped), and the entry tapped goes into AppGlobal's march info for unit
/// edit, whose menu bar then starts the battle of the mode.
/// </summary>
public abstract class ArenaListApplicationScript : MonoBehaviour
{
	public ShopNetAccessScript	m_NetAccess;	// ネットアクセス
	public UIScrollList			m_ScrollList;	// 一覧
	public GameObject			m_ListItem;		// 一覧の行 (UIListItem)

	// The mode of the list, handed on to unit edit and back to the arena top.
	protected abstract AppGlobal.ArenaTransition Mode { get; }
	protected abstract Shop.INetAccessRequest Request { get; }
	// Adds a row (AddRow) for each entry of the list received.
	protected abstract void CreateRows();
	// Keeps the chosen entry in AppGlobal's march info.
	protected abstract void SetMarchInfo(long uniq_id);

	IEnumerator Start()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);
		FadeManager.SetBlack();
		yield return StartCoroutine(m_NetAccess.Access(Request));
		if (Request.IsError())
		{
			TapReturn();
			yield break;
		}
		CreateRows();
		FadeManager.BlackIn(0.2f);
	}

	protected void AddRow(string text, long uniq_id)
	{
		GameObject row = Instantiate(m_ListItem) as GameObject;
		UIListItem item = row.GetComponent<UIListItem>();
		item.Text = text;
		item.SetValueChangedDelegate(delegate(IUIObject obj) {
			SetMarchInfo(uniq_id);
			NextScene("UnitEdit");
		});
		m_ScrollList.AddItem(row);
	}

	void TapReturn()
	{
		NextScene("ArenaTop");
	}

	protected void NextScene(string next_scene)
	{
		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();
		AppGlobal.SetArenaTransition(Mode);
		StartCoroutine(WaitFadeOut(next_scene));
	}

	IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		if (UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}
}
