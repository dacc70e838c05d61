/*
 * One nation row: Init keeps the nation and a callback and shows the nation's name, and Tap hands
 * that nation back.
 */
using UnityEngine;

public class AllianceNationListItemScript : MonoBehaviour {
	
	//連合の国名リストのアイテムです
	public	SimpleSpriteSystemFont	m_TextButton;
	
	protected	NationDataBase.Nation	m_Nation;
	
	protected	System.Action<NationDataBase.Nation>	m_Tapped;
	
	//指定した国をセットして
	public void Init(NationDataBase.Nation nation, System.Action<NationDataBase.Nation> tapped)
	{
		m_Nation = nation;
		m_Tapped = tapped;
		m_TextButton.m_Text = nation.name;
		m_TextButton.SetText();
	}
	
	//タップされた
	public	void Tap()
	{
		// Before Init, or with a null callback, a tap does nothing.
		if (m_Tapped != null) m_Tapped(m_Nation);
	}
}
