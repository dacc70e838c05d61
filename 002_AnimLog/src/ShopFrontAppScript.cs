using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's front: the tabs that bring in the pack, special and CP purchase pages, one at a
/// time. Started turns true once it has run Start, after which ShopApplicationScript opens the
/// first page. The previous button goes back to the page shown before.
/// </summary>
[AddComponentMenu("")]
public class ShopFrontAppScript : MonoBehaviour
{
	public ShopApplicationScript	ShopAppScript;

	public UIPanelManager			m_PanelManager;
	public UIPanelBase				m_PanelPack;
	public UIPanelBase				m_PanelSpecial;
	public UIPanelBase				m_PanelPurchaseCP;

	private bool	m_Started = false;
	public bool		Started { get { return m_Started; } }

	// The pages shown before the current one, the last on top.
	protected List<UIPanelBase>	m_History = new List<UIPanelBase>();
	protected UIPanelBase		m_Current;

	private void Start()
	{
		m_Started = true;
	}

	private void Show(UIPanelBase panel, bool remember)
	{
		if (panel == null || panel == m_Current)
		{
			return;
		}
		if (remember && m_Current != null)
		{
			m_History.Add(m_Current);
		}

		// The pack page's buttons are shown only with it; coming back to it fetches the list again.
		ShopPackAppScript pack = (ShopAppScript != null) ? ShopAppScript.m_PackScript : null;
		if (pack != null && m_Current == m_PanelPack && panel != m_PanelPack)
		{
			pack.Activate(false);
		}
		bool backToPack = (m_Current != null && panel == m_PanelPack);

		if (m_PanelManager != null)
		{
			m_PanelManager.BringIn(panel);
		}
		else
		{
			if (m_Current != null)
			{
				m_Current.Dismiss();
			}
			panel.BringIn();
		}
		m_Current = panel;

		if (pack != null && backToPack)
		{
			pack.Activate(true);
		}
	}

	// The first page: the pack page, already started by ShopApplicationScript.
	public void SetInitPack()
	{
		m_History.Clear();
		Show(m_PanelPack, false);
	}

	// The first page: the special page, already started by ShopApplicationScript.
	public void SetInitSpecial()
	{
		m_History.Clear();
		if (ShopAppScript != null && ShopAppScript.m_PackScript != null)
		{
			ShopAppScript.m_PackScript.ButtonsHide();
		}
		Show(m_PanelSpecial, false);
	}

	public void PushPreviousButton()
	{
		if (m_History.Count == 0)
		{
			return;
		}
		UIPanelBase panel = m_History[m_History.Count - 1];
		m_History.RemoveAt(m_History.Count - 1);
		Show(panel, false);
	}

	private void TapPack()
	{
		Show(m_PanelPack, true);
	}

	private void TapSpecial()
	{
		if (ShopAppScript != null && ShopAppScript.m_SpecialScript != null)
		{
			ShopAppScript.m_SpecialScript.InitialStart();
		}
		Show(m_PanelSpecial, true);
	}

	private void TapPurchaseCP()
	{
		Show(m_PanelPurchaseCP, true);
	}
}
