// Stand-in for the EZ GUI toolkit: UIStateToggleBtn, a button that steps through its named states; a tap moves it to the next one and calls its delegate and scriptWithMethodToInvoke.methodToInvoke.
using UnityEngine;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public AudioSource soundToPlay;

	protected int m_curStateIndex;

	public UIStateToggleBtn()
	{
		// A button the scene gives no states to is an off/on switch, starting off.
		states = NamedStates("OFF", "ON");
	}

	// The index of the state the button is in.
	public int StateNum
	{
		get { return m_curStateIndex; }
	}

	/// <summary>Puts the button in the state at that index; an index outside its states is ignored.</summary>
	public void SetToggleState(int s)
	{
		if (s < 0 || s >= states.Length)
			return;
		m_curStateIndex = s;
		SetState(s);
	}

	/// <summary>Puts the button in the state with that name; a name it has no state for is ignored.</summary>
	public void SetToggleState(string stateName)
	{
		SetToggleState(GetStateIndex(stateName));
	}

	/// <summary>Sets the state even while the button is disabled; nothing is drawn, so it is SetToggleState.</summary>
	public void ForceSetState(int s)
	{
		SetToggleState(s);
	}

	/// <summary>Moves to the next state, after the last back to the first, and tells the value-changed delegate.</summary>
	public void ToggleState()
	{
		if (states.Length == 0)
			return;
		SetToggleState((m_curStateIndex + 1) % states.Length);
		ValueChanged();
	}

	protected override void OnInputEvent(ref POINTER_INFO ptr)
	{
		if (ptr.evt != whenToInvoke)
			return;
		ToggleState();
		if (soundToPlay != null)
			soundToPlay.Play();
		InvokeMethod();
	}
}
