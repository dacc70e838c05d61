/*
 * Shows one tower row's level, name and (lx,ly) location from the given dungeon data. On tap it
 * passes that same data to the callback from Init, and does nothing when no callback was given.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageItemDungeonScript : MonoBehaviour
{
	
	public SpriteText	m_TowerLevel;
	public SystemText_Active2Script	m_TowerName;
	public SpriteText	m_TowerLocation;

	protected SIM_AllianceManageDungeon.Dungeon	m_SimData;
	public delegate void
	Callback(SIM_AllianceManageDungeon.Dungeon data);
	protected Callback							m_Callback;
	
	public void
	Init(SIM_AllianceManageDungeon.Dungeon data, Callback callback)
	{
		//コールバック
		m_Callback = callback;
		
		//SIMデータ
		m_SimData = data;
		
		
		m_TowerLevel.Text = data.level.ToString();
		m_TowerName.Text = data.name;
		m_TowerLocation.Text = string.Format("({0},{1})", data.lx, data.ly);
	}
	
	
	//Called from Inspector
	private void Tap()
	{
		//押下
		if (m_Callback != null)
		{
			m_Callback(m_SimData);
		}
	}
}
