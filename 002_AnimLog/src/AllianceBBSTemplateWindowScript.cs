/*
 * Template picker window. SetInitData creates one item prefab per template, wires each row to
 * OnSelect, adds it to the scroll list, then adjusts the slider. OnSelect keeps a single selection
 * and shows the chosen template's message; Selected exposes that row.
 */
using UnityEngine;

public class AllianceBBSTemplateWindowScript : PoleGenericWindowScript
{
	public GameObject m_TemplateItem;
	public SimpleSpriteSystemFont m_Message;
	public UIScrollList m_ScrollList;
	public ArrowSliderScript m_AllowSlider;

	protected AllianceBBSTemplateItemScript m_Selected;

	public AllianceBBSTemplateItemScript Selected
	{
		get
		{
			return m_Selected;
		}
	}

	
	public void SetInitData( BBSTemplate[] templates )
	{
		if ( templates == null ) {
			return;
		}

		for ( int i = 0; i < templates.Length; i++ ) {
			GameObject go = Instantiate(m_TemplateItem) as GameObject;
			// Inactive children are searched too, and only the first script found is initialised.
			AllianceBBSTemplateItemScript[] script_list = go.GetComponentsInChildren<AllianceBBSTemplateItemScript>(true);

			script_list[0].Init( templates[i], OnSelect );

			m_ScrollList.AddItem( go );
		}

		m_AllowSlider.AdjustSlider();
	}

	private void OnSelect( AllianceBBSTemplateItemScript templateItem )
	{
		// Unhighlights the previous row before highlighting the new one, so at most one row is
		// marked.
		if ( m_Selected != null ) {
			m_Selected.Set( false );
		}

		templateItem.Set( true );
		m_Selected = templateItem;

		m_Message.m_Text = m_Selected.m_Template.msg;
		m_Message.SetText();
	}
}
