using UnityEngine;

[AddComponentMenu("")]

/// <summary>
/// A management panel chosen by a tab (alliance, tower, slave...): Tap() selects it, turning its
/// tab on, which brings its panel in and dismisses the others of the tab group.
/// </summary>
public class AllianceManagePanelSelectBaseScript : AllianceManagePanelBaseScript
{
	// このパネルのタブ
	public UIPanelTab m_Tab;

	//--------------------------------------------------------------------
	public void Tap()
	{
		if( m_Tab != null ){
			m_Tab.Value = true;
		}
	}
}
