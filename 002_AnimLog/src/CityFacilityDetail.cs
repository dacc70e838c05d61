using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The facility detail window: the level table of the tile (cost, time and effect of every level)
/// with the facility's current level. Closing it gives the town back its normal sub mode.
/// </summary>
public class CityFacilityDetail : MonoBehaviour
{
	private CityFacility.Data				m_Data;
	private CityTileDataBase.Type			m_TileType;
	private List<CityTileDataBase.Level>	m_Levels = new List<CityTileDataBase.Level>();

	public CityFacility.Data Data { get { return m_Data; } }
	public CityTileDataBase.Type TileType { get { return m_TileType; } }
	public List<CityTileDataBase.Level> Levels { get { return m_Levels; } }

	/// <summary>
	/// Takes the facility and gathers the rows of its tile from level 1 to the maximum.
	/// </summary>
	public void SetBuildTIle(CityFacility.Data data)
	{
		m_Data = data;
		m_TileType = AppGlobal.GetCityTileType((int)data.m_Id);
		m_Levels.Clear();
		if (m_TileType == null)
		{
			return;
		}
		for (int lev = 1; lev <= m_TileType.lev_max; ++lev)
		{
			CityTileDataBase.Level row = AppGlobal.GetCityTileLevel(m_TileType.id, lev);
			if (row != null)
			{
				m_Levels.Add(row);
			}
		}
	}

	public void PushClose()
	{
		City city = FindObjectOfType(typeof(City)) as City;
		if (city != null && city.SubMode == City.EXEC_SUB_MODE.ESM_FACILITY_DETAIL_WINDOW)
		{
			// The sub mode change destroys this window.
			city.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
