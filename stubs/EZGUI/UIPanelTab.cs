// Stand-in for the EZ GUI toolkit: UIPanelTab, a radio button whose panel shows while it is on (through its UIPanelManager when there is one); a tap turns it on or off.
using UnityEngine;

public class UIPanelTab : UIRadioBtn
{
	public UIPanelManager panelManager;
	public UIPanelBase panel;
	// Whether the tab's panel shows when the scene starts: such a tab turns itself on at Start.
	public bool panelShowingAtStart;

	public override void Start()
	{
		base.Start();
		if (panelShowingAtStart)
			Value = true;
	}

	public override bool Value
	{
		get { return m_value; }
		set
		{
			bool wasOn = m_value;
			base.Value = value;
			if (m_value)
				ShowPanel();
			else if (wasOn)
				HidePanel();
		}
	}

	// The manager given, else the one the panel sits under.
	protected UIPanelManager Manager
	{
		get
		{
			if (panelManager != null || panel == null)
				return panelManager;
			return panel.GetComponentInParent<UIPanelManager>();
		}
	}

	protected void ShowPanel()
	{
		if (panel == null)
			return;
		UIPanelManager manager = Manager;
		if (manager != null)
			manager.BringIn(panel);
		else
			panel.BringIn();
	}

	protected void HidePanel()
	{
		if (panel == null)
			return;
		UIPanelManager manager = Manager;
		if (manager != null)
		{
			if (manager.CurrentPanel == panel)
				manager.Dismiss();
		}
		else
			panel.Dismiss();
	}

	// A tap on the tab of the panel showing dismisses it; on another tab it brings that one's panel in.
	protected override void Tapped()
	{
		Value = !Value;
	}
}
