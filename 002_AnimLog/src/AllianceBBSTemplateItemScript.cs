/*
 * One row of the template picker. Init stores the template and a selection callback and shows the
 * button label; Tap reports this row to the callback, and Set toggles its highlight.
 */
using System;
using UnityEngine;

public class AllianceBBSTemplateItemScript : MonoBehaviour
{
	public SystemText_Active2Script m_Text;
	public UIListItem m_Button;

	[HideInInspector]
	public BBSTemplate m_Template;

	protected Action<AllianceBBSTemplateItemScript>m_Dlgt;


	
	public void Init( BBSTemplate template, Action<AllianceBBSTemplateItemScript> dlgt )
	{
		m_Template = template;
		m_Dlgt = dlgt;

		m_Text.Text = template.btn_msg;
	}

	public void Tap()
	{
		if ( m_Dlgt != null ) {
			m_Dlgt( this );
		}
	}

	public void Set( bool set )
	{
		m_Button.selected = set;
	}
}
