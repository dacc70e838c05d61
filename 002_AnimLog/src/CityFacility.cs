using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The facilities of the town: one Data per placed tile (facility, road, field), the object that
/// stands for it under the town, its build state and its touch-action icon. The grid lookup is
/// CityArea's; this class keeps the list, the models and the requests that change a facility
/// (level up, remove, destroy, leave). Each request is answered by reloading the town, which
/// brings the new tasks and tiles.
/// </summary>
public class CityFacility : MonoBehaviour
{
	public enum STATUS : byte
	{
		STATUS_NORMAL = 0,		// 通常
		STATUS_LEVEL_UP,		// レベルアップ中
		STATUS_EX_BUILD,		// 再建築中
		STATUS_DESTROY,			// 解体中
	}

	public enum MATERIAL_TYPE : byte
	{
		MT_NORMAL = 0,			// 通常
		MT_DARK,				// 未開拓 (暗い)
		MT_BLINK,				// 選択中 (点滅)
	}

	/// <summary>
	/// Sides of a tile that touch a road, as bits; RCD_NONE adds nothing to what the neighbours show.
	/// </summary>
	[System.Flags]
	public enum ROAD_CONNECT_DIRECTION : byte
	{
		RCD_NONE	= 0,
		RCD_UP		= 1 << 0,	// z+1
		RCD_RIGHT	= 1 << 1,	// x+1
		RCD_DOWN	= 1 << 2,	// z-1
		RCD_LEFT	= 1 << 3,	// x-1
	}

	/// <summary>
	/// State of the icon over a touchable facility: shown and touchable, touched and waiting for the
	/// reply, or hidden until the next touch time.
	/// </summary>
	public enum TOUCH_ACTION_ICON_STATUS : byte
	{
		TAIS_NORMAL = 0,
		TAIS_TOUCHED,
		TAIS_HIDE,
	}

	/// <summary>
	/// One placed tile.
	/// </summary>
	public class Data
	{
		public short						m_Id;						// タイルID
		public short						m_Level;					// レベル (0:建設予定)
		public int[]						m_Position = new int[2];	// グリッド座標 (x, z)
		public short						m_ChipSize = 1;				// 一辺のチップ数
		public STATUS						m_Status = STATUS.STATUS_NORMAL;
		public long							m_UniqueId;					// ユニークID
		public long							m_TouchEnableTime = -1;		// タッチ可能時刻 (-1:なし)
		public long							m_TouchFullTime = -1;		// タッチ満タン時刻
		public byte							m_Item;						// アイテム
		public GameObject					m_Object;					// 表示物
		public CityTileDataBase.Type		m_TileType;					// タイル種類
		public TOUCH_ACTION_ICON_STATUS		m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_HIDE;
		public MATERIAL_TYPE				m_MaterialType = MATERIAL_TYPE.MT_NORMAL;
		public ROAD_CONNECT_DIRECTION		m_RoadConnect = ROAD_CONNECT_DIRECTION.RCD_NONE;
		public bool							m_BuildModel;				// 建設中モデル表示中
		public GameObject					m_BuildEffect;				// 建設エフェクト
		public GameObject					m_TouchActionObject;		// タッチアイコン
		public GameObject					m_LevelIcon;				// レベルアイコン
		public long							m_TouchedTime;				// タッチした時のタッチ可能時刻
	}

	/// <summary>
	/// The townspeople walking the roads: they appear at the road tiles and gather at the castle.
	/// </summary>
	public class HumanManager : MonoBehaviour
	{
		private int					m_CastleBasePoint = -1;
		private List<Vector3>		m_AppearPoints = new List<Vector3>();


		/// <summary>
		/// The castle the people gather at: 0, 1 or 2 for castle tiles 5000, 5010 and 5020.
		/// </summary>
		public void SetCastleBasePoint(int castle_type)
		{
			m_CastleBasePoint = castle_type;
		}

		/// <summary>
		/// Collects the road tiles of the town as the places people appear at.
		/// </summary>
		public void InitializeAppearPoint()
		{
			m_AppearPoints.Clear();
			CityFacility facility = FindObjectOfType(typeof(CityFacility)) as CityFacility;
			if (facility == null)
			{
				return;
			}
			foreach (Data data in facility.DataList)
			{
				if (data.m_Id == ROAD_TILE_ID)
				{
					m_AppearPoints.Add(CityArea.GetPosition(data.m_Position[0], data.m_Position[1]) + GetCenterPosition(data.m_ChipSize));
				}
			}
		}
	}

	/// <summary>
	/// Tile id of a road.
	/// </summary>
	public const int ROAD_TILE_ID = 10000;

	public HumanManager		m_HumanManager;
	public GameObject		m_CameraObject;

	private List<Data>		m_DataList = new List<Data>();
	private GameObject		m_FacilityRoot;
	private bool			m_Enable = true;
	private bool			m_DisplayLevelIcon = true;
	private int[]			m_WorkersHouseBoost;

	private static Dictionary<int, TileTypeCount>	s_TileTypeCount = new Dictionary<int, TileTypeCount>();

	public List<Data> DataList { get { return m_DataList; } }

	/// <summary>
	/// Offset from a tile's corner to the centre of a facility chip_size chips wide.
	/// </summary>
	public static Vector3 GetCenterPosition(short chip_size)
	{
		float half = chip_size * CityArea.CHIP_SIZE * 0.5f;
		return new Vector3(half, 0.0f, half);
	}

	/// <summary>
	/// How many tiles of each kind stand and may stand, from the town reply.
	/// </summary>
	public static void SetTileTypeCount(TileTypeCount[] counts)
	{
		s_TileTypeCount.Clear();
		if (counts == null)
		{
			return;
		}
		foreach (TileTypeCount c in counts)
		{
			s_TileTypeCount[c.id] = c;
		}
	}

	/// <summary>
	/// The count of tile id, or null when the town reply did not list it.
	/// </summary>
	public static TileTypeCount GetTileTypeCount(int id)
	{
		TileTypeCount c;
		return s_TileTypeCount.TryGetValue(id, out c) ? c : null;
	}

	void Awake()
	{
		if (m_HumanManager == null)
		{
			GameObject go = new GameObject("HumanManager");
			go.transform.parent = transform;
			m_HumanManager = go.AddComponent<HumanManager>();
		}
		m_FacilityRoot = new GameObject("Facilities");
		m_FacilityRoot.transform.parent = transform;
	}

	/// <summary>
	/// The camera that shows the town.
	/// </summary>
	private Camera TownCamera
	{
		get
		{
			if (m_CameraObject != null && m_CameraObject.camera != null)
			{
				return m_CameraObject.camera;
			}
			return Camera.main;
		}
	}

	//--------------------------------------------
	// 施設リスト

	/// <summary>
	/// Creates a facility of tile id and level at grid (x, z) with its object. Called by CityArea,
	/// which puts it on the grid.
	/// </summary>
	public Data Add(int x, int z, int tile, int level)
	{
		Data data = new Data();
		data.m_Id = (short)tile;
		data.m_Level = (short)level;
		data.m_Position[0] = x;
		data.m_Position[1] = z;
		data.m_TileType = AppGlobal.GetCityTileType(tile);
		if (data.m_TileType != null && data.m_TileType.size_w > 0)
		{
			data.m_ChipSize = (short)data.m_TileType.size_w;
		}
		if (m_FacilityRoot == null)
		{
			Awake();
		}
		data.m_Object = new GameObject("Facility_" + tile + "_" + x + "_" + z);
		data.m_Object.transform.parent = m_FacilityRoot.transform;
		data.m_Object.transform.position = CityArea.GetPosition(x, z);
		if (data.m_TileType != null && AppGlobal.IsDisplayLevel(data.m_TileType))
		{
			data.m_LevelIcon = new GameObject("LevelIcon");
			data.m_LevelIcon.transform.parent = data.m_Object.transform;
			data.m_LevelIcon.transform.localPosition = GetCenterPosition(data.m_ChipSize);
			data.m_LevelIcon.SetActive(m_DisplayLevelIcon);
		}
		m_DataList.Add(data);
		return data;
	}

	/// <summary>
	/// Removes a facility from the list and destroys its object. CityArea.DeleteFacility takes it
	/// off the grid.
	/// </summary>
	public void Remove(Data data)
	{
		if (data == null)
		{
			return;
		}
		m_DataList.Remove(data);
		if (data.m_Object != null)
		{
			Destroy(data.m_Object);
			data.m_Object = null;
		}
	}

	/// <summary>
	/// The first facility of tile id, or null.
	/// </summary>
	public Data GetData(int tile_id)
	{
		return m_DataList.Find(d => d.m_Id == tile_id);
	}

	//--------------------------------------------
	// 表示

	/// <summary>
	/// Shows the building model (with its effect) while a build runs, or the finished one.
	/// </summary>
	public void ChangeModel(Data data, bool build)
	{
		data.m_BuildModel = build;
		if (build)
		{
			if (data.m_BuildEffect == null && data.m_Object != null)
			{
				data.m_BuildEffect = new GameObject("BuildEffect");
				data.m_BuildEffect.transform.parent = data.m_Object.transform;
				data.m_BuildEffect.transform.localPosition = GetCenterPosition(data.m_ChipSize);
			}
		}
		else
		{
			DestroyBuildEffect(data);
		}
	}

	/// <summary>
	/// Stops the build effect of a facility whose build is only reserved, not running.
	/// </summary>
	public void DestroyBuildEffect(Data data)
	{
		if (data.m_BuildEffect != null)
		{
			Destroy(data.m_BuildEffect);
			data.m_BuildEffect = null;
		}
	}

	/// <summary>
	/// Takes the ground's open state: a facility on an area not yet opened is darkened.
	/// </summary>
	public void InitializeMaterial(Data data)
	{
		data.m_MaterialType = CityAreaEx.IsOpen(data.m_Position[0], data.m_Position[1]) ? MATERIAL_TYPE.MT_NORMAL : MATERIAL_TYPE.MT_DARK;
	}

	/// <summary>
	/// Shows or hides the level icons of every facility (hidden in bird view).
	/// </summary>
	public void SetDisplayFacilityLevelIcon(bool disp)
	{
		m_DisplayLevelIcon = disp;
		foreach (Data data in m_DataList)
		{
			if (data.m_LevelIcon != null)
			{
				data.m_LevelIcon.SetActive(disp);
			}
		}
	}

	/// <summary>
	/// Turns the facilities' own processing (touch icons, people) on or off while another screen
	/// covers the town.
	/// </summary>
	public void SetEnable(bool enable)
	{
		m_Enable = enable;
		if (m_HumanManager != null)
		{
			m_HumanManager.enabled = enable;
		}
	}

	/// <summary>
	/// The boost of the workers' houses, from the town reply.
	/// </summary>
	public void SetWorkersHouseBoost(int[] boost)
	{
		m_WorkersHouseBoost = boost;
	}

	/// <summary>
	/// The touch-action icon of a facility that has just been touched: it stays hidden until the
	/// reply brings the next touch time.
	/// </summary>
	public GameObject GetTouchActionObject(Data data)
	{
		if (data.m_TouchActionObject == null && data.m_Object != null)
		{
			data.m_TouchActionObject = new GameObject("TouchAction");
			data.m_TouchActionObject.transform.parent = data.m_Object.transform;
			data.m_TouchActionObject.transform.localPosition = GetCenterPosition(data.m_ChipSize);
		}
		data.m_TouchActionIconStatus = TOUCH_ACTION_ICON_STATUS.TAIS_TOUCHED;
		data.m_TouchedTime = data.m_TouchEnableTime;
		if (data.m_TouchActionObject != null)
		{
			data.m_TouchActionObject.SetActive(false);
		}
		return data.m_TouchActionObject;
	}

	/// <summary>
	/// Updates the touch-action icons: a touchable facility whose touch time has come shows its
	/// icon; a touched one waits until its touch time changes.
	/// </summary>
	public void LateUpdate()
	{
		if (!m_Enable)
		{
			return;
		}
		foreach (Data data in m_DataList)
		{
			if (data.m_TileType == null || data.m_TileType.is_touch == 0)
			{
				continue;
			}
			TOUCH_ACTION_ICON_STATUS status = data.m_TouchActionIconStatus;
			bool can_touch = data.m_TouchEnableTime != -1 &&
				data.m_Status != STATUS.STATUS_DESTROY &&
				ServerWebAccessMain.GetSecondsRemaining(data.m_TouchEnableTime) == 0;
			switch (status)
			{
				case TOUCH_ACTION_ICON_STATUS.TAIS_TOUCHED:
					if (data.m_TouchEnableTime != data.m_TouchedTime)
					{
						status = can_touch ? TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL : TOUCH_ACTION_ICON_STATUS.TAIS_HIDE;
					}
					break;
				default:
					status = can_touch ? TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL : TOUCH_ACTION_ICON_STATUS.TAIS_HIDE;
					break;
			}
			data.m_TouchActionIconStatus = status;
			if (status == TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL && data.m_TouchActionObject == null && data.m_Object != null)
			{
				data.m_TouchActionObject = new GameObject("TouchAction");
				data.m_TouchActionObject.transform.parent = data.m_Object.transform;
				data.m_TouchActionObject.transform.localPosition = GetCenterPosition(data.m_ChipSize);
			}
			if (data.m_TouchActionObject != null)
			{
				data.m_TouchActionObject.SetActive(status == TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL);
			}
		}
	}

	//--------------------------------------------
	// サーバ要求

	/// <summary>
	/// Levels up (ex_build 0) or rebuilds (ex_build 1) a facility; cp_num build slots are paid
	/// with CP.
	/// </summary>
	public void StartLevelUp(Data data, int cp_num, int ex_build)
	{
		WWWForm form = CreateForm(data);
		form.AddField("cp", cp_num.ToString());
		form.AddField("ex_build", ex_build.ToString());
		// The tile that stands there when done: a facility put on a free square tells the server its kind.
		form.AddField("tile", data.m_Id.ToString());
		STATUS status = (ex_build != 0) ? STATUS.STATUS_EX_BUILD : STATUS.STATUS_LEVEL_UP;
		SendRequest("CityTileBuild.do", ServerConst.RESPONSE_TYPE.SimCityTileBuild, form, data, status);
	}

	/// <summary>
	/// Clears a field tile (trees, rocks); the work takes a build slot, cp_num of them paid with CP.
	/// </summary>
	public void StartRemove(Data data, int cp_num)
	{
		WWWForm form = CreateForm(data);
		form.AddField("cp", cp_num.ToString());
		SendRequest("CityTileRemove.do", ServerConst.RESPONSE_TYPE.SimCityTileRemove, form, data, STATUS.STATUS_LEVEL_UP);
	}

	/// <summary>
	/// Pulls a facility down.
	/// </summary>
	public void StartDestroy(Data data)
	{
		SendRequest("CityTileDestroy.do", ServerConst.RESPONSE_TYPE.SimCityTileDestroy, CreateForm(data), data, STATUS.STATUS_DESTROY);
	}

	/// <summary>
	/// Collects a finished leave tile (level 2); waits for the reply.
	/// </summary>
	public IEnumerator StartLeave(Data data)
	{
		bool done = false;
		SendRequest("CityTileLeave.do", ServerConst.RESPONSE_TYPE.SimCityTileLeave, CreateForm(data), data, data.m_Status, () => done = true);
		while (!done)
		{
			yield return null;
		}
	}

	private WWWForm CreateForm(Data data)
	{
		WWWForm form = new WWWForm();
		form.AddField("field_id", AppGlobal.fieldID.ToString());
		form.AddField("x", data.m_Position[0].ToString());
		form.AddField("y", data.m_Position[1].ToString());
		return form;
	}

	/// <summary>
	/// Sends one facility request. On success the facility takes status and the town is reloaded;
	/// on failure the city goes back to normal mode once the error dialog (the request queue shows it) is closed.
	/// </summary>
	private void SendRequest(string url, ServerConst.RESPONSE_TYPE type, WWWForm form, Data data, STATUS status, System.Action on_end = null)
	{
		City city = GetComponent<City>();
		if (city != null)
		{
			city.SetSubMode(City.EXEC_SUB_MODE.ESM_NORMAL);
		}
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = new ServerWebRequest(ServerComWork.stBaseURL + url, form, ServerComWork.hsHeader,
			delegate(ServerWebRequest r)
			{
				CIResponse resp = new CIResponse();
				if (r.isDone && r.error == null)
				{
					try
					{
						ServerSimpleJSON json = new ServerSimpleJSON(r.stReturn, true);
						ServerUtility.CheckResultCode(json.parse(), resp);
					}
					catch (System.Exception e)
					{
						resp.res_code = ServerConst.GetUnknownErrorCode();
						resp.error = e.Message;
					}
				}
				else
				{
					resp.res_code = ServerConst.GetUnknownErrorCode();
					resp.error = r.error;
				}

				SimIndicator.Stop();
				if (resp.res_code == 0)
				{
					data.m_Status = status;
					if (status == STATUS.STATUS_LEVEL_UP || status == STATUS.STATUS_EX_BUILD)
					{
						ChangeModel(data, true);
					}
					City.Reload();
				}
				else if (city != null)
				{
					city.DisplayErrorDialog(resp, false, City.EXEC_MODE.EM_NORMAL);
					// Back in normal mode, the town's state takes the place of what was assumed (a facility put for a build the server refused).
					City.Reload();
				}
				if (on_end != null)
				{
					on_end();
				}
				return resp;
			},
			type, true);
		ServerWebAccessMain.Request(req);
	}
}
