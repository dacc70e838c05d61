using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The town's ground: a 64 x 64 grid of chips holding the facility that covers each chip, the
/// ground of the expandable areas with their materials, the castle walls and the roads. Grid
/// (x, z) has its corner at world (x * CHIP_SIZE, 0, z * CHIP_SIZE).
/// </summary>
public class CityArea : MonoBehaviour
{
	/// <summary>
	/// Length of one chip's side in world units.
	/// </summary>
	public const float CHIP_SIZE = 1.0f;

	/// <summary>
	/// Chips along each side of the grid (the road rows are 64 bits wide).
	/// </summary>
	public const int GRID_MAX = 64;

	/// <summary>
	/// The ground of the expandable areas: one object per area and the material it shows.
	/// </summary>
	public class CityGround
	{
		private GameObject									m_Root;
		private Dictionary<int, GameObject>					m_Objects = new Dictionary<int, GameObject>();
		private Dictionary<int, CityFacility.MATERIAL_TYPE>	m_Materials = new Dictionary<int, CityFacility.MATERIAL_TYPE>();
		private CityArea									m_Area;

		public CityGround(CityArea area, GameObject root)
		{
			m_Area = area;
			m_Root = root;
		}


		/// <summary>
		/// Sets the material of area_no; with_facility gives the facilities standing on it the same.
		/// </summary>
		public void SetGroundMaterial(int area_no, CityFacility.MATERIAL_TYPE type, bool with_facility)
		{
			if (area_no < 0)
			{
				return;
			}
			m_Materials[area_no] = type;
			if (with_facility)
			{
				foreach (CityFacility.Data data in m_Area.Facility.DataList)
				{
					if (CityAreaEx.GetNo(data.m_Position[0], data.m_Position[1]) == area_no)
					{
						data.m_MaterialType = type;
					}
				}
			}
		}

		/// <summary>
		/// Open areas show the normal ground, the others the dark one.
		/// </summary>
		public void InitializeGroundMaterialAll()
		{
			for (int i = 0; i < AppGlobal.GetCityAreaSize(); ++i)
			{
				int id = AppGlobal.GetCityArea(i).id;
				SetGroundMaterial(id, CityAreaEx.IsOpen(id) ? CityFacility.MATERIAL_TYPE.MT_NORMAL : CityFacility.MATERIAL_TYPE.MT_DARK, false);
			}
		}

		/// <summary>
		/// Whether area_no is one of the town's expandable areas.
		/// </summary>
		public bool IsValidArea(int area_no)
		{
			return area_no >= 0 && area_no < AppGlobal.GetCityAreaSize();
		}

		/// <summary>
		/// The ground object of area_no, made on first use.
		/// </summary>
		public GameObject GetGroundObject(int area_no)
		{
			GameObject go;
			if (!m_Objects.TryGetValue(area_no, out go) || go == null)
			{
				go = new GameObject("Ground_" + area_no);
				go.transform.parent = m_Root.transform;
				m_Objects[area_no] = go;
			}
			return go;
		}
	}

	private CityFacility			m_Facility;
	private CityFacility.Data[,]	m_Grid = new CityFacility.Data[GRID_MAX, GRID_MAX];
	private CityGround				m_Ground;
	private GameObject				m_GroundRoot;
	private bool					m_IsLoaded;
	private bool					m_RoadEnable = true;
	private int						m_FieldType;
	private SIM_ValidSize			m_ValidSize;
	private int						m_GroundLevel;
	private int						m_GroundVariation;
	private List<int>				m_CastleWalls = new List<int>();

	public CityGround Ground
	{
		get
		{
			if (m_Ground == null)
			{
				m_GroundRoot = new GameObject("Ground");
				m_GroundRoot.transform.parent = transform;
				m_Ground = new CityGround(this, m_GroundRoot);
			}
			return m_Ground;
		}
	}
	public bool IsLoaded { get { return m_IsLoaded; } }

	private CityFacility Facility
	{
		get
		{
			if (m_Facility == null)
			{
				m_Facility = GetComponent<CityFacility>();
			}
			return m_Facility;
		}
	}

	//--------------------------------------------
	// 座標

	/// <summary>
	/// World position of the corner of grid (x, z).
	/// </summary>
	public static Vector3 GetPosition(int x, int z)
	{
		return new Vector3(x * CHIP_SIZE, 0.0f, z * CHIP_SIZE);
	}

	/// <summary>
	/// Grid square holding world position.
	/// </summary>
	public static void GetGridPosition(Vector3 position, out int x, out int z)
	{
		x = Mathf.FloorToInt(position.x / CHIP_SIZE);
		z = Mathf.FloorToInt(position.z / CHIP_SIZE);
	}

	private static bool IsInGrid(int x, int z)
	{
		return x >= 0 && x < GRID_MAX && z >= 0 && z < GRID_MAX;
	}

	/// <summary>
	/// The point of the ground (y = 0) under a screen position, seen through the town camera.
	/// False when the ray misses the ground or lands off the grid.
	/// </summary>
	public bool GetPositionFromScreen(Vector3 screen, out Vector3 position)
	{
		position = Vector3.zero;
		Camera cam = null;
		City city = GetComponent<City>();
		if (city != null && city.m_Camera != null)
		{
			cam = city.m_Camera.GetComponentInChildren<Camera>();
		}
		if (cam == null)
		{
			cam = Camera.main;
		}
		if (cam == null)
		{
			return false;
		}
		Ray ray = cam.ScreenPointToRay(screen);
		Plane ground = new Plane(Vector3.up, Vector3.zero);
		float enter;
		if (!ground.Raycast(ray, out enter))
		{
			return false;
		}
		position = ray.GetPoint(enter);
		int x, z;
		GetGridPosition(position, out x, out z);
		return IsInGrid(x, z);
	}

	//--------------------------------------------
	// 地面

	/// <summary>
	/// Takes the ground of the town (field type, valid size, level and variation) and marks the
	/// ground loaded one frame later.
	/// </summary>
	public IEnumerator LoadGroundAndSetting(int field_type, SIM_ValidSize valid_size, int lev, int vari)
	{
		m_IsLoaded = false;
		m_FieldType = field_type;
		m_ValidSize = valid_size;
		m_GroundLevel = lev;
		m_GroundVariation = vari;
		Ground.GetGroundObject(0);
		yield return null;
		m_IsLoaded = true;
	}

	/// <summary>
	/// Puts up the wall of castle 0, 1 or 2.
	/// </summary>
	public void LoadCastleWall(int castle_type)
	{
		if (m_CastleWalls.Contains(castle_type))
		{
			return;
		}
		m_CastleWalls.Add(castle_type);
		GameObject wall = new GameObject("CastleWall_" + castle_type);
		wall.transform.parent = transform;
	}

	/// <summary>
	/// Whether roads are shown.
	/// </summary>
	public void SetRoadEnable(bool enable)
	{
		m_RoadEnable = enable;
	}

	//--------------------------------------------
	// 施設

	/// <summary>
	/// The facility covering grid (x, z), or null.
	/// </summary>
	public CityFacility.Data GetFacility(int x, int z)
	{
		if (!IsInGrid(x, z))
		{
			return null;
		}
		return m_Grid[x, z];
	}

	/// <summary>
	/// Places a new facility of tile id and level at grid (x, z). is_build makes it the
	/// half-transparent stand-in of a build that has not put its facility up yet (level 0,
	/// levelling up). False when it would leave the grid or cover another facility.
	/// </summary>
	public bool AddFacility(int x, int z, int tile, int level, bool is_build = false)
	{
		short size = 1;
		CityTileDataBase.Type type = AppGlobal.GetCityTileType(tile);
		if (type != null && type.size_w > 0)
		{
			size = (short)type.size_w;
		}
		if (!IsFree(x, z, size))
		{
			return false;
		}
		CityFacility.Data data = Facility.Add(x, z, tile, level);
		if (is_build)
		{
			data.m_Status = CityFacility.STATUS.STATUS_LEVEL_UP;
			Facility.ChangeModel(data, true);
		}
		return AddFacility(data, x, z);
	}

	/// <summary>
	/// Puts an existing facility on the grid at (x, z), covering m_ChipSize chips each way.
	/// </summary>
	public bool AddFacility(CityFacility.Data data, int x, int z)
	{
		if (!IsFree(x, z, data.m_ChipSize))
		{
			return false;
		}
		data.m_Position[0] = x;
		data.m_Position[1] = z;
		for (int i = 0; i < data.m_ChipSize; ++i)
		{
			for (int j = 0; j < data.m_ChipSize; ++j)
			{
				m_Grid[x + i, z + j] = data;
			}
		}
		if (data.m_Object != null)
		{
			data.m_Object.transform.position = GetPosition(x, z);
		}
		return true;
	}

	private bool IsFree(int x, int z, int size)
	{
		for (int i = 0; i < size; ++i)
		{
			for (int j = 0; j < size; ++j)
			{
				if (!IsInGrid(x + i, z + j) || m_Grid[x + i, z + j] != null)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Takes a facility off the grid (its object stays; CityFacility.Remove destroys it).
	/// </summary>
	public void DeleteFacility(CityFacility.Data data)
	{
		for (int x = 0; x < GRID_MAX; ++x)
		{
			for (int z = 0; z < GRID_MAX; ++z)
			{
				if (m_Grid[x, z] == data)
				{
					m_Grid[x, z] = null;
				}
			}
		}
	}

	/// <summary>
	/// The facilities of tile id in area area_no. On a town without area expansion the area is
	/// not looked at.
	/// </summary>
	public List<CityFacility.Data> GetFacilityInArea(int area_no, int tile_id)
	{
		List<CityFacility.Data> list = new List<CityFacility.Data>();
		foreach (CityFacility.Data data in Facility.DataList)
		{
			if (data.m_Id != tile_id)
			{
				continue;
			}
			if (CityAreaEx.IsValid && CityAreaEx.GetNo(data.m_Position[0], data.m_Position[1]) != area_no)
			{
				continue;
			}
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Works out which sides of the facility at (x, z) touch a road, adding the sides in add.
	/// </summary>
	public void SetRoadPattern(int x, int z, CityFacility.ROAD_CONNECT_DIRECTION add)
	{
		CityFacility.Data data = GetFacility(x, z);
		if (data == null)
		{
			return;
		}
		int size = data.m_ChipSize;
		int x0 = data.m_Position[0];
		int z0 = data.m_Position[1];
		CityFacility.ROAD_CONNECT_DIRECTION dir = add;
		for (int i = 0; i < size; ++i)
		{
			if (IsRoad(x0 + i, z0 + size))	dir |= CityFacility.ROAD_CONNECT_DIRECTION.RCD_UP;
			if (IsRoad(x0 + size, z0 + i))	dir |= CityFacility.ROAD_CONNECT_DIRECTION.RCD_RIGHT;
			if (IsRoad(x0 + i, z0 - 1))		dir |= CityFacility.ROAD_CONNECT_DIRECTION.RCD_DOWN;
			if (IsRoad(x0 - 1, z0 + i))		dir |= CityFacility.ROAD_CONNECT_DIRECTION.RCD_LEFT;
		}
		data.m_RoadConnect = dir;
	}

	private bool IsRoad(int x, int z)
	{
		CityFacility.Data data = GetFacility(x, z);
		return data != null && data.m_Id == CityFacility.ROAD_TILE_ID;
	}
}
