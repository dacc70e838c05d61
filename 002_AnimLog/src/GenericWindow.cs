using UnityEngine;

/// <summary>
/// The common message window: a nine-part frame with a text, OK / Cancel buttons and a close
/// button. Callers set the fields after instantiating the prefab; Start (or SetButton and SetText)
/// shows the buttons that m_ButtonType and m_IsCloseButton ask for and draws the text.
/// </summary>
public class GenericWindow : NinePartsWindow
{
	public enum WINDOW_BUTTON_TYPE
	{
		WBT_NONE,
		WBT_OK,
		WBT_OK_CANCEL,
	}

	// The buttons the tutorial arrow can point at.
	public enum SE_KIND
	{
		BTN_1,
	}

	// Frame styles, numbered as the "Window/Window0N" prefabs NinePartsWindow.LoadPrefabWindow loads.
	public enum WINDOW_MODE
	{
		DisciplinaryMenu = 1,
	}

	private const string PREFAB_PATH = "Window/GenericWindow";

	public string m_Text = string.Empty;
	public WINDOW_BUTTON_TYPE m_ButtonType = WINDOW_BUTTON_TYPE.WBT_OK;
	public bool m_IsCloseButton = true;
	public GameObject m_OkButton = null;
	public GameObject m_CancelButton = null;
	public GameObject m_CloseButtonObject = null;
	public GameObject m_TutorialArrow = null;
	public SimpleSpriteSystemFont m_SystemFontSprite = null;
	// Where the text area sits in the window, from its upper left corner.
	public Vector2 m_SystemFontSpriteOffset = Vector2.zero;

	/// <summary>Instantiates the window prefab and returns its GenericWindow.</summary>
	public static GenericWindow LoadPrefab()
	{
		Object resource = ResourceManager.Load(PREFAB_PATH);
		if (resource == null)
		{
			return null;
		}
		GameObject obj = Instantiate(resource) as GameObject;
		if (obj == null)
		{
			return null;
		}
		GenericWindow window = obj.GetComponent<GenericWindow>();
		if (window == null)
		{
			window = obj.GetComponentInChildren<GenericWindow>();
		}
		return window;
	}

	void Awake()
	{
		m_FirstPosition = transform.position;
		// The frame is measured from its parts as NinePartsWindow does; a window without its frame
		// parts has only its text and buttons.
		if (!HasFrameParts())
		{
			return;
		}
		for (int i = 0; i < m_WindowParts.Length && i < m_WindowPartsLocalPosition.Length; i++)
		{
			if (m_WindowParts[i])
			{
				m_WindowPartsLocalPosition[i] = m_WindowParts[i].transform.localPosition;
			}
		}
		if (m_BgPlate)
		{
			m_BgPlateLocalPosition = m_BgPlate.transform.localPosition;
			UIButton plate = m_BgPlate.GetComponent<UIButton>();
			if (plate != null)
			{
				plate.width = 1280;
			}
		}
		m_SmallestSize.x = m_WindowParts[0].GetComponent<PackedSprite>().width + m_WindowParts[2].GetComponent<PackedSprite>().width;
		m_SmallestSize.y = m_WindowParts[0].GetComponent<PackedSprite>().height + m_WindowParts[6].GetComponent<PackedSprite>().height;
		m_WidthGreaterSize = m_WindowParts[1].GetComponent<PackedSprite>().width;
		m_HeightGreaterSize = m_WindowParts[3].GetComponent<PackedSprite>().height;
	}

	protected override void Start()
	{
		if (m_IsCreated == false)
		{
			if (HasFrameParts())
			{
				CreateWindow(m_WindowSize.x, m_WindowSize.y);
			}
			else
			{
				m_RealSize = m_WindowSize;
				if (m_BgPlate != null)
				{
					m_BgPlate.SetActive(m_IsBgPlate);
				}
				m_IsCreated = true;
			}
		}
		SetButton();
		SetText(m_Text);
	}

	/// <summary>Shows the buttons m_ButtonType and m_IsCloseButton ask for and hides the others.</summary>
	public void SetButton()
	{
		bool ok = (m_ButtonType == WINDOW_BUTTON_TYPE.WBT_OK) || (m_ButtonType == WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
		bool cancel = (m_ButtonType == WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
		if (m_OkButton != null)
		{
			m_OkButton.SetActive(ok);
		}
		if (m_CancelButton != null)
		{
			m_CancelButton.SetActive(cancel);
		}
		if (m_CloseButtonObject != null)
		{
			m_CloseButtonObject.SetActive(m_IsCloseButton);
		}
	}

	/// <summary>Sets the message and draws it in the text area.</summary>
	public void SetText(string text)
	{
		m_Text = (text != null) ? text : string.Empty;
		if (m_SystemFontSprite != null)
		{
			m_SystemFontSprite.m_Text = m_Text;
			if (m_SystemFontSprite.TextArea != null)
			{
				m_SystemFontSprite.SetText(m_SystemFontSpriteOffset, m_Text);
			}
		}
	}

	/// <summary>Moves the text to a position in the window and draws it there again.</summary>
	public void SetTextPosition(Vector2 position)
	{
		m_SystemFontSpriteOffset = position;
		SetText(m_Text);
	}

	public void Open()
	{
		gameObject.SetActive(true);
		SetButton();
		SetText(m_Text);
	}

	public void Close()
	{
		SetTutorialArrow(false);
		gameObject.SetActive(false);
	}

	/// <summary>Shows the tutorial arrow on a button of the window.</summary>
	public void SetTutorialArrow(SE_KIND kind)
	{
		GameObject target = null;
		switch (kind)
		{
			case SE_KIND.BTN_1:
				target = m_OkButton;
				break;
		}
		if (target == null || m_TutorialArrow == null)
		{
			return;
		}
		m_TutorialArrow.transform.position = target.transform.position;
		SetTutorialArrow(true);
	}

	private void SetTutorialArrow(bool show)
	{
		if (m_TutorialArrow != null)
		{
			m_TutorialArrow.SetActive(show);
		}
	}

	private bool HasFrameParts()
	{
		if (m_WindowParts == null || m_WindowParts.Length < (int)WINDOW_PARTS_KIND.WPK_MAX || m_AdjustmentObject == null)
		{
			return false;
		}
		foreach (GameObject part in m_WindowParts)
		{
			if (part == null)
			{
				return false;
			}
		}
		return true;
	}
}
