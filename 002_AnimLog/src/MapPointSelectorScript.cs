/*
 * Opens a bookmark picker window. OpenWindow saves the current back-key handler, makes TapClose
 * the new one, and builds the window plus one list item per bookmark. Picking an item or closing
 * the window runs the matching callback, removes TapClose, restores the saved handler and destroys
 * the picker's game object, so each opened picker is ended by one of those taps.
 */
using System;
using UnityEngine;

public class MapPointSelectorScript : MonoBehaviour
{
	public GameObject m_ArrowSliderPrefab;

	public UIScrollList m_ScrollList;

	public GameObject m_ListItemPrefab;

	private MailParser.BookmarkList m_BookmarkList;

	private Action<string> m_DecideAction;

	private Action m_CloseAction;

	public void OpenWindow(MailParser.BookmarkList bookmarkList, Action<string> decideAction, Action closeAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new Action(this.TapClose));
		this.m_BookmarkList = bookmarkList;
		this.m_DecideAction = decideAction;
		this.m_CloseAction = closeAction;
		this.instantiateWindow();
		this.instantiateListItem();
	}

	private void instantiateWindow()
	{
		UnityEngine.Object original = ResourceManager.Load("Window/GenericWindow");
		GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = base.transform.position;
		gameObject.transform.Translate(0f, 0f, 0.5f);
		GenericWindow component = gameObject.GetComponent<GenericWindow>();
		component.m_WindowSize = new Vector2(800f, 550f);
		component.m_IsBgPlate = true;
		component.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		component.m_Text = string.Empty;
		UIButton uibutton = gameObject.transform.FindChild("CloseButton").GetComponent<UIButton>();
		uibutton.scriptWithMethodToInvoke = this;
		// The close button calls TapClose by name, so renaming that method breaks the button.
		uibutton.methodToInvoke = "TapClose";
	}

	private void instantiateListItem()
	{
		foreach (SIM_Bookmark sim_Bookmark in this.m_BookmarkList.bookmark_array)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_ListItemPrefab) as GameObject;
			MapPointSelectorListItemScript component = gameObject.GetComponent<MapPointSelectorListItemScript>();
			component.Initialize(sim_Bookmark, new Action<string>(this.TapDecide));
			this.m_ScrollList.AddItem(gameObject);
		}
		// The arrow slider is added only when the items are taller than the list's visible height.
		if (this.m_ScrollList.ContentExtents > this.m_ScrollList.viewableArea.y)
		{
			this.instantiateArrowSlider();
		}
	}

	private void instantiateArrowSlider()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(this.m_ArrowSliderPrefab) as GameObject;
		gameObject.transform.parent = this.m_ScrollList.transform;
		gameObject.transform.position = this.m_ScrollList.transform.position;
		ArrowSliderScript component = gameObject.GetComponent<ArrowSliderScript>();
		component.m_SnapScrollList = true;
		component.m_AutoLength = this.m_ScrollList.viewableArea.y;
		component.ScrollList = this.m_ScrollList;
		GameObjectUtility.SetLayerRecursively(gameObject.transform, this.m_ScrollList.gameObject.layer);
	}

	private void TapDecide(string coordinate)
	{
		if (this.m_DecideAction != null)
		{
			this.m_DecideAction(coordinate);
		}
		// A new delegate to the same method and target compares equal, so this removes the handler
		// registered in OpenWindow before the saved one is restored.
		QuitManager.UnregisterBackDelegate(new Action(this.TapClose));
		QuitManager.PopBackDelegate();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void TapClose()
	{
		if (this.m_CloseAction != null)
		{
			this.m_CloseAction();
		}
		// The back key and the close button both reach this method. It runs the close callback
		// instead of the decide callback, then does the same teardown.
		QuitManager.UnregisterBackDelegate(new Action(this.TapClose));
		QuitManager.PopBackDelegate();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
