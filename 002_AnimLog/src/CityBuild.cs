using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the "CityBuild" scene, loaded over the town when the player chooses a facility to
/// build: it lists the tile types the town may build now (castle and university levels reached,
/// fewer standing than allowed). Choosing one puts the town in put mode; closing goes back to
/// normal. Either way the list removes itself.
/// </summary>
public class CityBuild : MonoBehaviour
{
	private List<CityTileDataBase.Type>	m_List = new List<CityTileDataBase.Type>();

	public List<CityTileDataBase.Type> List { get { return m_List; } }

	void Start()
	{
		gameObject.name = "CityBuild";
		m_List.Clear();
		CityTileDataBase.Type[] types = AppGlobal.GetCityTileType();
		if (types != null)
		{
			foreach (CityTileDataBase.Type type in types)
			{
				if (type.category == CityTileDataBase.TILE_CATEGORY.TILE_FIELD || !City.IsBuild(type.id))
				{
					continue;
				}
				TileTypeCount count = CityFacility.GetTileTypeCount(type.id);
				if (count != null && count.count >= count.count_max)
				{
					continue;
				}
				m_List.Add(type);
			}
		}
		SimIndicator.Stop();
	}

	/// <summary>
	/// Builds the tile type named tile_name: the town goes to put mode with it.
	/// </summary>
	public void Build(string tile_name)
	{
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(tile_name);
		City city = FindObjectOfType(typeof(City)) as City;
		if (type == null || city == null)
		{
			return;
		}
		city.ChangePutFacilityMode(type);
		Destroy(gameObject);
	}

	public void PushClose()
	{
		City.SetNormalMode();
		Destroy(gameObject);
	}
}
