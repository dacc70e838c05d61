/*
 * Sets help text. Start shows the weapon help, which is two message strings separated by a blank
 * line, and SetHelpItem swaps in a single item help string. Both do nothing when m_HelpText is
 * unset.
 */
using UnityEngine;
public class WareItemHelpScript : MonoBehaviour {

	public SpriteText m_HelpText = null;
	// Use this for initialization
	void Start () {
		SetHelpWeapon();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetHelpItem()
	{
		if(m_HelpText)
		{
			string characters = string.Empty;
			characters = MLTable.GetString(2478);
			m_HelpText.Text = characters;
		}
	}
	public void SetHelpWeapon()
	{
		if(m_HelpText)
		{
			string characters = string.Empty;
			characters += MLTable.GetString(2165);
			characters += "\n\n";
			characters += MLTable.GetString(2479);
			m_HelpText.Text = characters;
		}
	}
}
