using System.Collections;
using UnityEngine;

/// <summary>
/// The City's frame UI, the object "SimUI" of the additive "UICommon" scene: the footer menu
/// (Common, on the down menu), the side menus (UIMenuL, UIMenuR), the message window and the
/// camera the UI is drawn with. It holds the town data the frame shows (resources, support
/// troops, news, quest and skit), and tells the City whether a touch belongs to the UI: while a
/// side panel is being operated, while input is held invalid, or while the message window is open.
/// </summary>
public class SimUI : MonoBehaviour
{
	public enum MENU_DIRECTION
	{
		MD_DOWN,
		MD_LEFT,
		MD_RIGHT,
	}

	public Camera m_Camera = null;
	// One menu object a direction, indexed by MENU_DIRECTION.
	public GameObject[] m_Menu = new GameObject[System.Enum.GetValues(typeof(MENU_DIRECTION)).Length];
	public SimWindow m_SimWindow = null;

	// The frame in which a side panel was last operated (SetControlled).
	private static int s_ControlledFrame = -1;

	// Input held invalid: the seconds left (negative: until the next call) and whether the side
	// menus are held too.
	private float m_InvalidInputSecond = 0f;
	private bool m_IsInvalidInput = false;
	private bool m_IsInvalidInputAll = false;
	private float m_InvalidInputZ = 0f;

	private Vector3[] m_MenuPosition = null;
	private bool m_IsHideNewsIcons = false;

	private SIM_ResourceData m_ResourceData = null;
	private SIM_SupportData m_SupportData = null;
	private SIM_News m_News = null;
	private SIM_QuestData m_QuestData = null;
	private SIM_SkitData m_SkitData = null;

	//--------------------------------
	// property
	/// <summary>The footer menu, on the down menu object.</summary>
	public UICommon Common
	{
		get
		{
			GameObject down = m_Menu[(int)MENU_DIRECTION.MD_DOWN];
			return (down != null) ? down.GetComponent<UICommon>() : null;
		}
	}

	public SIM_News News { get { return m_News; } }

	/// <summary>
	/// Marks the UI as being operated in this frame (a side panel is open), so that touches in
	/// this and the next frame go to the UI and not to the town.
	/// </summary>
	public static void SetControlled(bool controlled)
	{
		s_ControlledFrame = controlled ? Time.frameCount : -1;
	}

	void Update()
	{
		if (m_IsInvalidInput && m_InvalidInputSecond >= 0f)
		{
			m_InvalidInputSecond -= Time.deltaTime;
			if (m_InvalidInputSecond <= 0f)
			{
				m_IsInvalidInput = false;
				m_IsInvalidInputAll = false;
			}
		}
	}

	/// <summary>True when a touch at the position belongs to the UI and not to the town.</summary>
	public bool CheckGuiHit(Vector3 pos)
	{
		if (s_ControlledFrame >= 0 && Time.frameCount - s_ControlledFrame <= 1)
		{
			return true;
		}
		if (m_IsInvalidInput)
		{
			return true;
		}
		return m_SimWindow != null && m_SimWindow.IsOpen();
	}

	/// <summary>
	/// Holds input invalid for the seconds given (a negative time: until the next call; 0 ends it
	/// at once). all holds the side menus as well; z is the depth of the blocking plate.
	/// </summary>
	public void SetInvalidInputSecond(float second, bool all, float z)
	{
		m_InvalidInputSecond = second;
		m_IsInvalidInput = (second != 0f);
		m_IsInvalidInputAll = m_IsInvalidInput && all;
		m_InvalidInputZ = z;
	}

	/// <summary>Holds the whole UI, side menus included, invalid for the seconds given.</summary>
	public void SetInvalidInputSecondAll(float second)
	{
		SetInvalidInputSecond(second, true, m_InvalidInputZ);
	}


	/// <summary>Closes the panels opened from the side menus.</summary>
	public void EraseDisplayedUI()
	{
		foreach (GameObject menu in m_Menu)
		{
			if (menu == null)
			{
				continue;
			}
			UIMenuR menu_r = menu.GetComponent<UIMenuR>();
			if (menu_r != null)
			{
				menu_r.DismissPanels();
			}
		}
	}

	/// <summary>Slides the menus of the directions off the screen, each to its own side.</summary>
	public void MoveOutside(MENU_DIRECTION[] directions)
	{
		SaveMenuPosition();
		foreach (MENU_DIRECTION dir in directions)
		{
			GameObject menu = m_Menu[(int)dir];
			if (menu == null)
			{
				continue;
			}
			Vector3 pos = m_MenuPosition[(int)dir];
			switch (dir)
			{
				case MENU_DIRECTION.MD_DOWN:	pos.y -= Screen.height;	break;
				case MENU_DIRECTION.MD_LEFT:	pos.x -= Screen.width;	break;
				case MENU_DIRECTION.MD_RIGHT:	pos.x += Screen.width;	break;
			}
			menu.transform.localPosition = pos;
		}
	}

	/// <summary>Brings the menus of the directions back to their places.</summary>
	public void MoveInside(MENU_DIRECTION[] directions)
	{
		if (m_MenuPosition == null)
		{
			return;
		}
		foreach (MENU_DIRECTION dir in directions)
		{
			GameObject menu = m_Menu[(int)dir];
			if (menu != null)
			{
				menu.transform.localPosition = m_MenuPosition[(int)dir];
			}
		}
	}

	private void SaveMenuPosition()
	{
		if (m_MenuPosition != null)
		{
			return;
		}
		m_MenuPosition = new Vector3[m_Menu.Length];
		for (int i = 0; i < m_Menu.Length; i++)
		{
			m_MenuPosition[i] = (m_Menu[i] != null) ? m_Menu[i].transform.localPosition : Vector3.zero;
		}
	}

	public void SetHideNewsIcons(bool hide)
	{
		m_IsHideNewsIcons = hide;
	}

	/// <summary>The player's resources from a reply: shown, and kept as the stock the game checks costs against.</summary>
	public void SetResourceData(SIM_ResourceData res)
	{
		m_ResourceData = res;
		if (res != null)
		{
			AppGlobal.resource = res;
		}
	}

	public void SetSupportData(SIM_SupportData support)
	{
		m_SupportData = support;
	}

	public void SetNews(SIM_News news)
	{
		m_News = news;
	}

	/// <summary>Takes the quest and skit state of the town; run as a coroutine by the City.</summary>
	public IEnumerator SetQuestData(SIM_QuestData quest, SIM_SkitData skit)
	{
		m_QuestData = quest;
		m_SkitData = skit;
		yield break;
	}

	/// <summary>
	/// Points the tutorial arrow at the footer button the tutorial step is about: the unit button
	/// for the unit and synthesis steps, the map button for the field and sortie steps and the
	/// report button for the report step. Other steps hide the arrow.
	/// </summary>
	public void SetTutorialArrow(GameObject arrow, int mode, int value)
	{
		if (arrow == null)
		{
			return;
		}
		string button_name = null;
		switch (mode)
		{
			case GameDef.TUTORIAL_MODE_UNIT:
			case GameDef.TUTORIAL_MODE_SYNTHESIS:
				button_name = "UnitButton";
				break;
			case GameDef.TUTORIAL_MODE_FIELD:
			case GameDef.TUTORIAL_MODE_SORTIE:
				button_name = "MapButton";
				break;
			case GameDef.TUTORIAL_MODE_REPORT:
				button_name = "ReportButton";
				break;
		}
		GameObject down = m_Menu[(int)MENU_DIRECTION.MD_DOWN];
		Transform button = (button_name != null && down != null) ? down.transform.Find(button_name) : null;
		if (button == null)
		{
			arrow.SetActive(false);
			return;
		}
		arrow.transform.parent = button;
		arrow.transform.localPosition = new Vector3(0f, 0f, -1.1f);
		arrow.SetActive(true);
	}
}
