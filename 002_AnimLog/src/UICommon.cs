using System.Collections;
using UnityEngine;

/// <summary>
/// The footer menu of the City ("MenuD" in the additive "UICommon" scene) and of every app screen
/// (beside the screen's root script, reached by GetComponent and SendMessage). Each Push*Button
/// goes to the screen its name says after a short fade to black, with the next screen's data
/// prefetched during the fade. PushOtherButton opens the menu of the other screens, and a second
/// push (or the back key) closes it again.
/// </summary>
public class UICommon : MonoBehaviour
{
	private const float FADE_TIME = 0.2f;
	private const string MENU_OBJECT_NAME = "OtherMenu";
	private const string TUTORIAL_ARROW_PATH = "SIM/UI/TutorialArrow";

	// The tab of the unit task view that lists the units out on a sortie.
	private const int UNIT_TASK_VIEW_TAB_SORTIE = 0;

	// The entries of the "other" menu, one button each, by the scene it opens. The index is the
	// number SetTutorialArrow takes; 10 is the city, where the tutorials send the player back.
	private static readonly string[] s_MenuScenes =
	{
		"Map",
		"UnitEdit",
		"AllianceBoot",
		"Shop",
		"Report",
		"Mail",
		"Ranking",
		"ProfileTop",
		"Present",
		"ArenaTop",
		"City",
		"AuctionTop",
	};

	private GameObject m_Menu = null;
	private UIButton[] m_MenuButtons = null;
	private bool m_IsChanging = false;

	//--------------------------------------
	// 画面遷移
	//--------------------------------------
	public void PushCityButton()
	{
		StartWaitFadeOut("City");
	}

	public void PushMapButton()
	{
		StartWaitFadeOut("Map");
	}

	public void PushUnitButton()
	{
		StartWaitFadeOut("UnitEdit");
	}

	public void PushMailButton()
	{
		StartWaitFadeOut("Mail");
	}

	/// <summary>The alliance id to show is set beforehand with AppGlobal.SetAllianceID.</summary>
	public void PushAllianceButton()
	{
		StartWaitFadeOut("AllianceBoot");
	}

	/// <summary>The user to show is set beforehand with AppGlobal.SetUserIDForProfile (or by name).</summary>
	public void PushProfileButton()
	{
		StartWaitFadeOut("ProfileTop");
	}

	public void PushReportButton()
	{
		StartWaitFadeOut("Report");
	}

	/// <summary>Opens the unit task view on its sortie tab.</summary>
	public void PushUnitTaskViewSortieButton()
	{
		AppGlobal.UnitTaskViewFirstTabID = UNIT_TASK_VIEW_TAB_SORTIE;
		StartWaitFadeOut("UnitTaskView");
	}

	public void PushCommanderEmployButton()
	{
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.COMMANDER_EMPLOY;
		StartWaitFadeOut("Employ");
	}

	public void PushExecutiveEmployButton()
	{
		AppGlobal.EmployMode = AppGlobal.EMPLOY_MODE.EXECUTIVE_EMPLOY;
		StartWaitFadeOut("Employ");
	}

	public void PushRuinButton()
	{
		StartWaitFadeOut("RuinList");
	}

	/// <summary>
	/// Opens the menu of the other screens, or closes it when it is already open.
	/// </summary>
	public void PushOtherButton()
	{
		if (m_Menu != null)
		{
			CloseMenu();
			return;
		}
		OpenMenu();
	}

	/// <summary>
	/// Points a tutorial arrow at one entry of the open menu (see s_MenuScenes for the numbers).
	/// Nothing happens while the menu is closed or for a number that is not an entry.
	/// </summary>
	public void SetTutorialArrow(int _item)
	{
		if (m_MenuButtons == null || _item < 0 || _item >= m_MenuButtons.Length || m_MenuButtons[_item] == null)
		{
			return;
		}
		GameObject arrow = Instantiate(ResourceManager.Load(TUTORIAL_ARROW_PATH)) as GameObject;
		if (arrow == null)
		{
			return;
		}
		UIButton button = m_MenuButtons[_item];
		arrow.transform.parent = button.transform;
		// At the top edge of the button, slightly nearer the camera so it draws in front.
		arrow.transform.localPosition = new Vector3(0f, button.height / 2f, -0.1f);
	}

	/// <summary>
	/// Fades out and loads the scene. Only the first call counts, so a second tap during the fade
	/// does not start another change.
	/// </summary>
	public void StartWaitFadeOut(string next_scene)
	{
		if (m_IsChanging)
		{
			return;
		}
		m_IsChanging = true;
		StartCoroutine(WaitFadeOut(next_scene));
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		// The next scene's data is fetched during the fade-out.
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if (UIManager.Exists())
		{
			UIManager.instance.LockInput();
		}

		FadeManager.BlackOut(FADE_TIME);
		yield return new WaitForSeconds(FADE_TIME);
		SceneTransitionScript.LoadLevel(next_scene);
	}

	//--------------------------------------
	// メニュー
	//--------------------------------------
	private void OpenMenu()
	{
		m_Menu = new GameObject(MENU_OBJECT_NAME);
		SceneManager.AppendSceneRoot(m_Menu);
		m_MenuButtons = new UIButton[s_MenuScenes.Length];
		for (int i = 0; i < s_MenuScenes.Length; i++)
		{
			string scene = s_MenuScenes[i];
			GameObject item = new GameObject(scene);
			item.transform.parent = m_Menu.transform;
			UIButton button = item.AddComponent<UIButton>();
			button.Text = scene;
			button.SetInputDelegate(delegate(ref POINTER_INFO ptr)
			{
				if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
				{
					CloseMenu();
					StartWaitFadeOut(scene);
				}
			});
			m_MenuButtons[i] = button;
		}

		// The back key closes the menu first.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseMenu);
	}

	private void CloseMenu()
	{
		if (m_Menu == null)
		{
			return;
		}
		QuitManager.UnregisterBackDelegate(CloseMenu);
		QuitManager.PopBackDelegate();

		Destroy(m_Menu);
		m_Menu = null;
		m_MenuButtons = null;
	}

	private void OnDestroy()
	{
		CloseMenu();
	}
}
