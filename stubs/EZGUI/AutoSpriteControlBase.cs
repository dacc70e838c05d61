// Stand-in for the EZ GUI toolkit: AutoSpriteControlBase, the base of the sprite controls (button, toggle, radio button, slider): label, enabled state, named states, input and value-changed delegates.
using UnityEngine;

public abstract class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	// The control's looks by name, in the toolkit's order; SetState shows one of them (nothing is drawn).
	public TextureAnim[] states = new TextureAnim[0];
	// Sent methodToInvoke (by SendMessage) when the control is used; each control says when.
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	protected bool m_controlIsEnabled = true;
	protected bool m_dropHandled;
	protected SpriteText m_spriteText;
	protected string m_text = string.Empty;
	protected int m_stateIndex;
	protected EZInputDelegate m_inputDelegate;
	protected EZValueChangedDelegate m_changeDelegate;

	// A disabled control ignores input.
	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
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
		// A control is touched through its collider: one is added when it has none.
		if (GetComponent<Collider>() == null)
			gameObject.AddComponent<BoxCollider>();
		if (spriteText != null && m_text.Length > 0)
			spriteText.Text = m_text;
	}

	/// <summary>The index of the state with that name, or -1 when the control has none.</summary>
	public int GetStateIndex(string stateName)
	{
		for (int i = 0; i < states.Length; i++)
			if (states[i] != null && states[i].name == stateName)
				return i;
		return -1;
	}

	/// <summary>Shows the state at that index; an index outside the states is ignored.</summary>
	public void SetState(int index)
	{
		if (index >= 0 && index < states.Length)
			m_stateIndex = index;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		m_inputDelegate = del;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		m_changeDelegate = del;
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null)
			spriteText.Hide(tf);
	}

	/// <summary>
	/// Takes one pointer event as the toolkit delivers it: nothing while the control is disabled,
	/// hidden, inactive or the UIManager blocks input; otherwise the input delegate sees it, then the
	/// control reacts to it (OnInputEvent). A tap is OnInput with evt TAP.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled || m_hidden || gameObject == null || !gameObject.activeInHierarchy)
			return;
		if (UIManager.Exists() && UIManager.instance.blockInput)
		{
			Debug.Log(GetType().Name + " " + name + ": input is locked");
			return;
		}
		ptr.targetObj = this;

		// A drag's drop goes to the drag-and-drop delegate, not to the input delegate.
		if (OnDragInput(ref ptr))
			return;

		if (m_inputDelegate != null)
			m_inputDelegate(ref ptr);

		OnInputEvent(ref ptr);
	}

	public void OnInput(POINTER_INFO ptr)
	{
		OnInput(ref ptr);
	}

	// What a draggable control does with an event it took; true when the drag took it.
	protected virtual bool OnDragInput(ref POINTER_INFO ptr)
	{
		return false;
	}

	// What the control itself does with an event it took.
	protected virtual void OnInputEvent(ref POINTER_INFO ptr)
	{
	}

	// Tells the value-changed delegate that this control's value changed.
	protected void ValueChanged()
	{
		if (m_changeDelegate != null)
			m_changeDelegate(this);
	}

	// Sends methodToInvoke to scriptWithMethodToInvoke, as the toolkit does when the control is used.
	protected void InvokeMethod()
	{
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.DontRequireReceiver);
	}

	protected static TextureAnim[] NamedStates(params string[] names)
	{
		TextureAnim[] result = new TextureAnim[names.Length];
		for (int i = 0; i < names.Length; i++)
			result[i] = new TextureAnim { name = names[i] };
		return result;
	}
}
