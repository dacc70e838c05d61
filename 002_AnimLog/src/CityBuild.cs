using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the "CityBuild" scene, loaded over the town when the player chooses a facility to
/// build: it lists the tile types the town may build now (castle and university levels reached,
/// fewer standing than allowed), one row a type showing its name. Over a field's detail it lists
/// the fortresses the field may still take, and the chosen one is built there. Choosing one (its row, or the
/// build button of its facility window) puts the town in put mode; closing goes back to normal.
/// Either way the list removes itself and the town's menus take input again.
/// </summary>
public class CityBuild : MonoBehaviour
{
	public UIScrollList					m_ScrollList;
	public GameObject					m_ItemPrefab;		// UIListItem

	private List<CityTileDataBase.Type>	m_List = new List<CityTileDataBase.Type>();

	public List<CityTileDataBase.Type> List { get { return m_List; } }

	void Start()
	{
		gameObject.name = "CityBuild";
		m_List.Clear();
		FieldMapDetail field = FindObjectOfType(typeof(FieldMapDetail)) as FieldMapDetail;
		CityTileDataBase.Type[] types = AppGlobal.GetCityTileType();
		if (field != null)
		{
			transform.parent = field.transform;
			if (field.Detail != null && field.Detail.fortress_build != null)
			{
				foreach (TileTypeCount count in field.Detail.fortress_build)
				{
					if (count.count < count.count_max && AppGlobal.GetCityTileType(count.id) != null)
					{
						m_List.Add(AppGlobal.GetCityTileType(count.id));
					}
				}
			}
		}
		else if (types != null)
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
		foreach (CityTileDataBase.Type type in m_List)
		{
			GameObject row = Instantiate(m_ItemPrefab) as GameObject;
			UIListItem item = row.GetComponent<UIListItem>();
			item.Text = type.name;
			item.scriptWithMethodToInvoke = this;
			item.methodToInvoke = "PushItem";
			m_ScrollList.AddItem(row);
		}
		SimIndicator.Stop();
	}

	/// <summary>
	/// A row was tapped: its type is built.
	/// </summary>
	public void PushItem()
	{
		UIListItem item = m_ScrollList.SelectedItem as UIListItem;
		if (item != null)
		{
			Build(item.Text);
		}
	}

	/// <summary>
	/// Builds the tile type named tile_name: the town goes to put mode with it.
	/// </summary>
	public void Build(string tile_name)
	{
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(tile_name);
		FieldMapDetail field = GetComponentInParent<FieldMapDetail>();
		if (type != null && field != null)
		{
			field.BuildFortress(type.id);
			Destroy(gameObject);
			return;
		}
		City city = FindObjectOfType(typeof(City)) as City;
		if (type == null || city == null)
		{
			return;
		}
		city.FrameUI.SetInvalidInputSecondAll(0f);
		city.ChangePutFacilityMode(type);
		Destroy(gameObject);
	}

	public void PushClose()
	{
		City city = FindObjectOfType(typeof(City)) as City;
		if (city != null)
		{
			city.FrameUI.SetInvalidInputSecondAll(0f);
			City.SetNormalMode();
		}
		Destroy(gameObject);
	}
}
