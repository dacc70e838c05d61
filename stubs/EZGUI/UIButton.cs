// Stand-in for the EZ GUI toolkit: UIButton, a pressable control; a tap calls its delegates and scriptWithMethodToInvoke.methodToInvoke.
using UnityEngine;

public class UIButton : SpriteRoot, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public AudioSource soundOnClick;
	// Resizes the button to its frame when the state image changes.
	public bool autoResize = true;

	protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;
	protected bool m_controlIsEnabled = true;
	protected bool m_isDraggable;
	protected bool m_dropHandled;
	protected SpriteText m_spriteText;
	protected string m_text = string.Empty;
	protected EZInputDelegate m_inputDelegate;
	protected EZDragDropDelegate m_dragDropDelegate;

	public CONTROL_STATE controlState
	{
		get { return m_ctrlState; }
	}

	// A disabled control shows the DISABLED state and ignores input; enabling it goes back to NORMAL.
	public bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED);
		}
	}

	public bool IsDraggable
	{
		get { return m_isDraggable; }
		set { m_isDraggable = value; }
	}

	public bool DropHandled
	{
		get { return m_dropHandled; }
		set { m_dropHandled = value; }
	}

	// The label: the SpriteText on this object or its children.
	public SpriteText spriteText
	{
		get
		{
			if (m_spriteText == null && gameObject != null)
				m_spriteText = GetComponentInChildren<SpriteText>(true);
			return m_spriteText;
		}
		set { m_spriteText = value; }
	}

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set
		{
			m_text = value ?? string.Empty;
			if (spriteText != null)
				spriteText.Text = m_text;
		}
	}

	public virtual void Start()
	{
		if (spriteText != null && m_text.Length > 0)
			spriteText.Text = m_text;
	}

	public void SetControlState(CONTROL_STATE s)
	{
		SetControlState(s, false);
	}

	public void SetControlState(CONTROL_STATE s, bool suppressTransitions)
	{
		m_ctrlState = s;
		m_controlIsEnabled = s != CONTROL_STATE.DISABLED;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		m_inputDelegate = del;
	}

	public void SetDragDropDelegate(EZDragDropDelegate del)
	{
		m_dragDropDelegate = del;
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
			spriteText.Hide(tf);
	}

	/// <summary>
	/// Takes one pointer event as the toolkit delivers it: nothing while the button is disabled,
	/// hidden, inactive or the UIManager blocks input; otherwise the input delegate sees it, the state
	/// follows the press, and on the whenToInvoke event the click sound plays and
	/// scriptWithMethodToInvoke is sent methodToInvoke. A tap is OnInput with evt TAP.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled || m_hidden || gameObject == null || !gameObject.activeInHierarchy)
			return;
		if (UIManager.Exists() && UIManager.instance.blockInput)
		{
			Debug.Log("UIButton " + name + ": input is locked");
			return;
		}
		ptr.targetObj = this;

		if (m_inputDelegate != null)
			m_inputDelegate(ref ptr);

		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				SetControlState(CONTROL_STATE.ACTIVE);
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				// The input delegate may have disabled the button.
				if (m_controlIsEnabled)
					SetControlState(CONTROL_STATE.NORMAL);
				break;
		}

		if (ptr.evt != whenToInvoke)
			return;
		if (soundOnClick != null)
			soundOnClick.Play();
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
	}

	public void OnInput(POINTER_INFO ptr)
	{
		OnInput(ref ptr);
	}
}
