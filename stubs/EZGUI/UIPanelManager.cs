// Stand-in for the EZ GUI toolkit: UIPanelManager, which shows one of its panels at a time.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	protected UIPanelBase m_curPanel;

	// The panel showing now, or null when all are dismissed.
	public UIPanelBase CurrentPanel
	{
		get { return m_curPanel; }
	}

	/// <summary>Dismisses the panel showing and brings in this one.</summary>
	public void BringIn(UIPanelBase panel)
	{
		if (panel == null)
			return;
		if (m_curPanel != null && m_curPanel != panel)
			m_curPanel.Dismiss();
		panel.BringIn();
		m_curPanel = panel;
	}

	/// <summary>Dismisses the panel showing; then none is.</summary>
	public void Dismiss()
	{
		if (m_curPanel != null)
			m_curPanel.Dismiss();
		m_curPanel = null;
	}
}
