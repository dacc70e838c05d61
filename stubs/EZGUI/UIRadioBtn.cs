// Stand-in for the EZ GUI toolkit: UIRadioBtn, an on/off button in a group (same parent, same radioGroup) of which one at most is on; a tap turns it on.
using System.Collections.Generic;
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase, IRadioButton
{
	public int radioGroup;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public AudioSource soundToPlay;

	protected bool m_value;

	public UIRadioBtn()
	{
		states = NamedStates("True", "False", "Disabled");
		m_stateIndex = 1;
	}

	/// <summary>
	/// Turning the button on turns off the others of its group. A change shows the True or False
	/// state and tells the value-changed delegate.
	/// </summary>
	public virtual bool Value
	{
		get { return m_value; }
		set
		{
			if (value)
			{
				foreach (UIRadioBtn other in GroupMembers())
					if (other != this && other.Value)
						other.Value = false;
			}
			if (m_value == value)
				return;
			m_value = value;
			SetState(GetStateIndex(value ? "True" : "False"));
			ValueChanged();
		}
	}

	// The live radio buttons of this one's group: the same radioGroup under the same parent.
	protected List<UIRadioBtn> GroupMembers()
	{
		List<UIRadioBtn> members = new List<UIRadioBtn>();
		Transform parent = transform.parent;
		if (parent != null)
		{
			foreach (Transform child in parent)
				foreach (UIRadioBtn btn in child.GetComponents<UIRadioBtn>())
					if (btn.radioGroup == radioGroup)
						members.Add(btn);
		}
		else
		{
			foreach (UIRadioBtn btn in FindObjectsOfType<UIRadioBtn>())
				if (btn.transform.parent == null && btn.radioGroup == radioGroup)
					members.Add(btn);
		}
		return members;
	}

	protected override void OnInputEvent(ref POINTER_INFO ptr)
	{
		if (ptr.evt != whenToInvoke)
			return;
		Tapped();
		if (soundToPlay != null)
			soundToPlay.Play();
		InvokeMethod();
	}

	// A tap turns a radio button on.
	protected virtual void Tapped()
	{
		Value = true;
	}
}
