/*
 * A list entry that shows one region's name on its text button and, when tapped, hands that region
 * back to the callback that Init supplied.
 */
using UnityEngine;

public class AllianceRegionListItemScript : MonoBehaviour {
	
	//連合広域国名リストのアイテムです
	public	SimpleSpriteSystemFont	m_TextButton;
	
	protected	SIM_RegionList.SIM_RegionListItem	m_Region;
	
	protected	System.Action<SIM_RegionList.SIM_RegionListItem>	m_Tapped;
	
	//指定した広域国をセットして
	public void Init(SIM_RegionList.SIM_RegionListItem region, System.Action<SIM_RegionList.SIM_RegionListItem> tapped)
	{
		m_Region = region;
		m_Tapped = tapped;
		m_TextButton.m_Text = region.name;
		m_TextButton.SetText();
	}
	
	//タップされた
	public	void Tap()
	{
		// A tap before Init, or with a null callback, is ignored.
		if (m_Tapped != null) m_Tapped(m_Region);
	}
}
