/*
 * Fills two labels from resource data, inserting cp_buy and cp_free into the same localized string
 * 2188 at its [VALUE_01] placeholder.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CPCheckingWindowScript : MonoBehaviour {
	public SpriteText	m_CPBuyNumber = null;
	public SpriteText	m_CPFreeNumber = null;

	public void Init(SIM_ResourceData data)
	{
		// CP数
		m_CPBuyNumber.Text = MLTable.GetString(2188).Replace("[VALUE_01]",data.cp_buy.ToString());
		m_CPFreeNumber.Text = MLTable.GetString(2188).Replace("[VALUE_01]",data.cp_free.ToString());
	}
}
