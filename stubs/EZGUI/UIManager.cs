// Stand-in for the EZ GUI toolkit: UIManager, the one object that dispatches pointer input to controls; it counts input locks and
// keeps the one live pointer (a finger held on a control, given by the player's drag) until it is let go.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	protected static UIManager s_Instance;

	// Number of LockInput calls not yet matched by UnlockInput; input is blocked while it is above zero.
	protected int m_lockInput;
	protected IKeyFocusable m_focusObj;
	// The control the held finger is on, or null.
	protected IUIObject m_pointerTarget;

	/// <summary>The scene's UIManager; one is made when there is none.</summary>
	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
			if (s_Instance == null)
				s_Instance = new GameObject("UIManager").AddComponent<UIManager>();
			return s_Instance;
		}
	}

	public static bool Exists()
	{
		if (s_Instance == null)
			s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
		return s_Instance != null;
	}

	// The text control that takes keyboard input now, or null.
	public IKeyFocusable FocusObject
	{
		get { return m_focusObj; }
		set { m_focusObj = value; }
	}

	public bool blockInput
	{
		get { return m_lockInput > 0; }
	}

	public void LockInput()
	{
		m_lockInput++;
	}

	public void UnlockInput()
	{
		if (m_lockInput > 0)
			m_lockInput--;
	}

	/// <summary>The control the held finger is on (set by the player while it holds one), or null.</summary>
	public IUIObject PointerTarget
	{
		get { return m_pointerTarget; }
		set { m_pointerTarget = value; }
	}

	/// <summary>
	/// Copies the live pointer on a control into ptr; false when no finger is held on it. For no control
	/// (null) it is a pointer that is on none: the device has more pointers than fingers, so there always is one.
	/// </summary>
	public bool GetPointer(IUIObject obj, ref POINTER_INFO ptr)
	{
		if (obj == null)
		{
			ptr.id = 1;
			ptr.targetObj = null;
			return true;
		}
		if (m_pointerTarget != obj)
			return false;
		ptr.id = 0;
		ptr.targetObj = obj;
		return true;
	}

	/// <summary>Moves the live pointer on one control to another, so that the same finger goes on with it.</summary>
	public void Retarget(IUIObject oldObj, IUIObject newObj)
	{
		if (m_pointerTarget == oldObj)
			m_pointerTarget = newObj;
	}

	protected virtual void Awake()
	{
		if (s_Instance == null)
			s_Instance = this;
	}

	protected virtual void OnDestroy()
	{
		if (s_Instance == this)
			s_Instance = null;
	}
}
