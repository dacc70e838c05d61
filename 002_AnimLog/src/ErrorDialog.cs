using UnityEngine;

/// <summary>
/// The modal error window of the whole game (one object kept across scenes). SetDialog shows a
/// message with OK (and Cancel); the button pressed becomes the last status, which callers poll
/// with GetLastStatus until it is no longer DISPLAY.
/// </summary>
public class ErrorDialog : MonoBehaviour
{
	public enum EndStatus
	{
		NONE,
		DISPLAY,
		OK,
		CANCEL,
	}

	public struct Context
	{
		// A fatal error cannot be cancelled: only OK is offered.
		public bool fatal;
		public string text;
		public GenericWindow.WINDOW_BUTTON_TYPE buttonType;
	}

	// Row numbers of the button labels in the multi-language table.
	private const ushort ML_OK_LABEL = 849;
	private const ushort ML_CANCEL_LABEL = 850;

	protected static ErrorDialog m_instance = null;
	// Kept while there is no window yet, and given to the window when it is built.
	protected static Vector3 m_localPosition = Vector3.zero;

	// The window: a GenericWindow whose OK and Cancel buttons call TapOK and TapCancel.
	public GameObject m_windowObj = null;
	// The message label of the window.
	public SpriteText m_messageText = null;

	protected EndStatus m_status = EndStatus.NONE;
	protected bool m_fatal = false;

	//-------------------------------- 参照系

	public static EndStatus GetLastStatus()
	{
		if (m_instance == null)
		{
			return EndStatus.NONE;
		}
		return m_instance.m_status;
	}

	public static bool IsOpen()
	{
		return (m_instance != null) && (m_instance.m_status == EndStatus.DISPLAY);
	}

	public static Vector3 GetLocalPosition()
	{
		if (m_instance != null && m_instance.m_windowObj != null)
		{
			return m_instance.m_windowObj.transform.localPosition;
		}
		return m_localPosition;
	}

	//-------------------------------- 設定系

	/// <summary>Opens the window with the context's message and buttons; the status becomes DISPLAY.</summary>
	public static void SetDialog(Context ctx)
	{
		ErrorDialog dialog = GetInstance();
		dialog.open(ctx);
	}

	/// <summary>Closes an open window from outside; a dialog closed this way ends as CANCEL.</summary>
	public static void CloseDialog()
	{
		if (m_instance == null)
		{
			return;
		}
		if (m_instance.m_status == EndStatus.DISPLAY)
		{
			m_instance.m_status = EndStatus.CANCEL;
		}
		m_instance.hideWindow();
	}

	/// <summary>Ends a dialog whose result has been read: the window closes and the status goes back to NONE.</summary>
	public static void EndDialog()
	{
		if (m_instance == null)
		{
			return;
		}
		m_instance.hideWindow();
		m_instance.m_status = EndStatus.NONE;
	}

	public static void SetLocalPosition(Vector3 pos)
	{
		m_localPosition = pos;
		if (m_instance != null && m_instance.m_windowObj != null)
		{
			m_instance.m_windowObj.transform.localPosition = pos;
		}
	}

	//-------------------------------- ボタン

	public void TapOK()
	{
		endDialog(EndStatus.OK);
	}

	public void TapCancel()
	{
		endDialog(EndStatus.CANCEL);
	}

	//-------------------------------- サポート関数

	protected static ErrorDialog GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = FindObjectOfType(typeof(ErrorDialog)) as ErrorDialog;
		}
		if (m_instance == null)
		{
			GameObject obj = new GameObject("ErrorDialog");
			DontDestroyOnLoad(obj);
			m_instance = obj.AddComponent<ErrorDialog>();
		}
		return m_instance;
	}

	protected void open(Context ctx)
	{
		buildWindow();

		string text = (ctx.text != null) ? ctx.text : string.Empty;
		m_fatal = ctx.fatal;
		GenericWindow.WINDOW_BUTTON_TYPE buttonType = ctx.buttonType;
		if (m_fatal && buttonType == GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL)
		{
			buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		}

		m_windowObj.transform.localPosition = m_localPosition;
		m_windowObj.SetActive(true);
		GenericWindow window = m_windowObj.GetComponent<GenericWindow>();
		if (window != null)
		{
			window.m_ButtonType = buttonType;
			window.m_IsCloseButton = false;
			window.SetButton();
			window.SetText(text);
		}
		if (m_messageText != null)
		{
			m_messageText.Text = text;
		}

		m_status = EndStatus.DISPLAY;
		Debug.Log("ErrorDialog: " + text);
	}

	protected void endDialog(EndStatus status)
	{
		if (m_status != EndStatus.DISPLAY)
		{
			return;
		}
		m_status = status;
		hideWindow();
	}

	protected void hideWindow()
	{
		if (m_windowObj != null)
		{
			m_windowObj.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the window when the scene gave none: a GenericWindow with a message label and OK and
	/// Cancel buttons that call back into this dialog.
	/// </summary>
	protected void buildWindow()
	{
		if (m_windowObj != null)
		{
			return;
		}
		m_windowObj = new GameObject("ErrorDialogWindow");
		m_windowObj.transform.parent = transform;
		m_windowObj.transform.localPosition = m_localPosition;

		GameObject message = new GameObject("Message");
		message.transform.parent = m_windowObj.transform;
		m_messageText = message.AddComponent<SpriteText>();

		GenericWindow window = m_windowObj.AddComponent<GenericWindow>();
		window.m_IsCloseButton = false;
		window.m_OkButton = createButton("OkButton", "TapOK", MLTable.GetString(ML_OK_LABEL));
		window.m_CancelButton = createButton("CancelButton", "TapCancel", MLTable.GetString(ML_CANCEL_LABEL));
	}

	protected GameObject createButton(string objName, string method, string label)
	{
		GameObject obj = new GameObject(objName);
		obj.transform.parent = m_windowObj.transform;
		GameObject labelObj = new GameObject("Text");
		labelObj.transform.parent = obj.transform;
		SpriteText text = labelObj.AddComponent<SpriteText>();
		text.Text = label;
		UIButton button = obj.AddComponent<UIButton>();
		button.spriteText = text;
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = method;
		return obj;
	}

	//-------------------------------- メンバ

	private void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
		}
	}

	private void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
		}
	}
}
