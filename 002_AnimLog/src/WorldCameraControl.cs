using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Root of the "Map" scene (object "WorldControl"): it loads the menus (UICommon), asks the field
/// map around one field (FieldMap.do) and lays its fields out as map chips one world unit apart
/// under a camera that looks down on them, jumps to the field the menus name, and switches between
/// the full map and the simple map. A touched field is asked in detail (FieldMapDetail.do): the
/// left menu shows its territory and the status window its square, whose buttons come back here
/// (detail, bookmark, dispatch, close).
/// </summary>
public class WorldCameraControl : MonoBehaviour
{
	/// <summary>
	/// Kinds of map chip; MapChipController holds one prefab for each, in this order.
	/// </summary>
	public enum MC
	{
		MC_PLAIN = 0,	// 平地
		MC_CASTLE,		// 城
		MC_FORTRESS,	// 砦
		MC_RUINS,		// 遺跡
		MC_DUNGEON,		// ダンジョン
		MC_MAX,
	}

	/// <summary>
	/// Height of the camera over the chips.
	/// </summary>
	private const float CAMERA_HEIGHT = 8.66f;

	public Camera				m_Camera;
	public MasuStatusWindow		m_StatusWindow;
	public BookmarkInput		m_BookmarkInput;

	private int					m_CenterFieldId;
	private bool				m_SimpleMap;
	private SIM_FieldMapData	m_FieldMapData;
	private bool				m_Requesting;
	private SimUI				m_SimUI;
	private GameObject			m_ChipRoot;
	private SIM_Field			m_TouchField;
	private List<SIM_Bookmark>	m_Bookmarks = new List<SIM_Bookmark>();


	void Awake()
	{
		// The menus and the move-point panel find the map by this name.
		gameObject.name = "WorldControl";
		m_SimpleMap = ServerComWork.UserPrefs.GetDispSimpleMap() != 0;
		Application.LoadLevelAdditive("UICommon");
	}

	IEnumerator Start()
	{
		// The menus come with UICommon, a frame later.
		GameObject simui = null;
		while ((simui = GameObject.Find("SimUI")) == null)
		{
			yield return null;
		}
		m_SimUI = simui.GetComponent<SimUI>();
		TouchManager.SetRayCamera(m_SimUI.m_Camera);
		m_StatusWindow.SetupInstance(this);
		m_StatusWindow.gameObject.SetActive(false);
		m_BookmarkInput.m_window.SetActive(false);

		// A jump named by another screen, else the player's own town.
		int jump = AppGlobal.fieldJumpID;
		AppGlobal.fieldJumpID = (jump != 0) ? jump : AppGlobal.fieldID;
		JumpFields();
	}

	void Update()
	{
		if (m_FieldMapData == null || m_Requesting || m_StatusWindow.IsShow() || m_BookmarkInput.m_window.activeSelf)
		{
			return;
		}
		if (TouchManager.IsScrolling() == false && TouchManager.IsSingleTap())
		{
			TouchField(TouchManager.GetTapPosition());
		}
	}

	/// <summary>
	/// Moves the map to AppGlobal.fieldJumpID (set by the bookmark and move-point panels) and
	/// loads the fields around it. A jump id of 0 stays where the map is.
	/// </summary>
	public void JumpFields()
	{
		int field_id = AppGlobal.fieldJumpID;
		if (field_id == 0 || m_Requesting)
		{
			return;
		}
		AppGlobal.fieldJumpID = 0;
		m_CenterFieldId = field_id;
		m_Requesting = true;
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(SimFieldMap.callDelegate(true, FieldMap_dlgt, field_id));
	}

	private CIResponse FieldMap_dlgt(ServerWebRequest req)
	{
		SimFieldMapResponse resp = SimFieldMap.close(req);
		m_Requesting = false;
		SimIndicator.Stop();
		if (resp.res_code == 0 && string.IsNullOrEmpty(resp.error))
		{
			m_FieldMapData = resp.m_data;
			if (m_SimUI != null)
			{
				m_SimUI.SetResourceData(m_FieldMapData.res);
			}
			LayChips();
			m_Bookmarks = new List<SIM_Bookmark>(m_FieldMapData.bookmarks != null ? m_FieldMapData.bookmarks : new SIM_Bookmark[0]);
			SetBookmarks();
		}
		return resp;
	}

	/// <summary>
	/// One chip a field at (x, 0, y), of the kind the field is; the camera looks down on the
	/// centre field.
	/// </summary>
	private void LayChips()
	{
		if (m_ChipRoot != null)
		{
			Destroy(m_ChipRoot);
		}
		m_ChipRoot = new GameObject("Chips");
		m_ChipRoot.transform.parent = transform;
		MapChipController chips = GetComponent<MapChipController>();
		foreach (SIM_Field field in m_FieldMapData.fields)
		{
			GameObject chip = Instantiate(chips.GetPrefab(ChipKind(field))) as GameObject;
			chip.name = "Field_" + field.x + "_" + field.y;
			chip.transform.parent = m_ChipRoot.transform;
			chip.transform.position = new Vector3(field.x, 0.0f, field.y);
		}
		m_Camera.transform.position = new Vector3(ServerUtility.MapFieldId2Lx(m_CenterFieldId), CAMERA_HEIGHT, ServerUtility.MapFieldId2Ly(m_CenterFieldId));
	}

	private static MC ChipKind(SIM_Field field)
	{
		if (field.type == 1)		return MC.MC_CASTLE;
		if (field.fort_lev > 0)		return MC.MC_FORTRESS;
		if (field.ruins_lev > 0)	return MC.MC_RUINS;
		if (field.dungeon != 0)		return MC.MC_DUNGEON;
		return MC.MC_PLAIN;
	}

	/// <summary>
	/// The field under a screen position, asked in detail.
	/// </summary>
	private void TouchField(Vector3 screen)
	{
		Ray ray = m_Camera.ScreenPointToRay(screen);
		float enter;
		if (!new Plane(Vector3.up, Vector3.zero).Raycast(ray, out enter))
		{
			return;
		}
		Vector3 point = ray.GetPoint(enter);
		int x = Mathf.RoundToInt(point.x), y = Mathf.RoundToInt(point.z);
		m_TouchField = System.Array.Find(m_FieldMapData.fields, f => f.x == x && f.y == y);
		if (m_TouchField == null)
		{
			return;
		}
		m_Requesting = true;
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(SimFieldMapDetail.callDelegate(true, FieldMapDetail_dlgt, m_TouchField.id));
	}

	private CIResponse FieldMapDetail_dlgt(ServerWebRequest req)
	{
		SimFieldMapDetail.Response resp = new SimFieldMapDetail.Response();
		resp.Parse(req.stReturn);
		m_Requesting = false;
		SimIndicator.Stop();
		if (resp.res_code == 0)
		{
			m_SimUI.m_Menu[(int)SimUI.MENU_DIRECTION.MD_LEFT].GetComponent<UIMenuL>().m_TerritoryInfoObject.Set(resp.m_Detail);

			SIM_Field field = m_TouchField;
			SIM_Field_User user = FindUser(field.user_id);
			SIM_Field_Alliance alliance = (user != null) ? FindAlliance(user.alliance_id) : null;
			SIM_Field_Alliance master = (user != null) ? FindAlliance(user.master_alliance_id) : null;
			m_StatusWindow.SetStatus(field, user, alliance, master, m_FieldMapData.baseBuilds, m_FieldMapData.baseRemoves, m_FieldMapData.landRemoves,
				false, false, m_Bookmarks.Exists(b => b.field_id == field.id));
			m_StatusWindow.Show();
		}
		return resp;
	}

	private SIM_Field_User FindUser(int user_id)
	{
		if (user_id == 0 || m_FieldMapData.users == null) return null;
		return System.Array.Find(m_FieldMapData.users, u => u.user_id == user_id);
	}

	private SIM_Field_Alliance FindAlliance(int alliance_id)
	{
		if (alliance_id == 0 || m_FieldMapData.alliances == null) return null;
		return System.Array.Find(m_FieldMapData.alliances, a => a.alliance_id == alliance_id);
	}

	//--------------------------------------------
	// The status window's buttons

	/// <summary>
	/// The field's detail screen.
	/// </summary>
	public void PushDetail()
	{
		AppGlobal.fieldMapDetailJumpID = m_TouchField.id;
		SceneTransitionScript.LoadLevel("FieldMapDetail");
	}

	/// <summary>
	/// The units marching to or staying at the field.
	/// </summary>
	public void PushDispatch()
	{
		AppGlobal.fieldJumpID = m_TouchField.id;
		SceneTransitionScript.LoadLevel("DispatchDetail");
	}

	public void PushClose()
	{
		m_StatusWindow.Hide();
	}

	/// <summary>
	/// Bookmarks the field under the name the player types (the land's name to start with).
	/// </summary>
	public void PushBookmark()
	{
		StartCoroutine(CoBookmark(m_TouchField));
	}

	private IEnumerator CoBookmark(SIM_Field field)
	{
		m_BookmarkInput.SetDefaultText(field.name);
		m_BookmarkInput.Open();
		while (m_BookmarkInput.GetEndStatus() == BookmarkInput.EndStatus.NONE)
		{
			yield return null;
		}
		m_BookmarkInput.Close();
		if (m_BookmarkInput.GetEndStatus() != BookmarkInput.EndStatus.OK)
		{
			yield break;
		}
		string name = m_BookmarkInput.GetText();
		bool done = false;
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(SimFieldBookmarkRegist.callDelegate(true, delegate(ServerWebRequest req)
		{
			SimFieldBookmarkRegist.Response resp = new SimFieldBookmarkRegist.Response();
			resp.Parse(req.stReturn);
			SimIndicator.Stop();
			if (resp.res_code == 0)
			{
				SIM_Bookmark mark = new SIM_Bookmark();
				mark.field_id = field.id;
				mark.x = field.x;
				mark.y = field.y;
				mark.level = field.lev;
				mark.name = name;
				m_Bookmarks.Add(mark);
				SetBookmarks();
				m_StatusWindow.SetRegistered(true);
			}
			done = true;
			return resp;
		}, field.id, name));
		while (!done)
		{
			yield return null;
		}
	}

	// The move-point panel of the right menu lists the bookmarks; one deleted there is deleted here.
	private void SetBookmarks()
	{
		UIInfoMovePointProxy panel = FindObjectOfType(typeof(UIInfoMovePointProxy)) as UIInfoMovePointProxy;
		if (panel != null)
		{
			panel.SetBookmark(m_Bookmarks.ToArray(), OnDeleteBookmark);
		}
	}

	private void OnDeleteBookmark(int field_id)
	{
		m_Bookmarks.RemoveAll(b => b.field_id == field_id);
		m_StatusWindow.deleteBookmark(field_id);
	}

	/// <summary>
	/// Shows the simple map (true) or the full one, and keeps the choice.
	/// </summary>
	public void RequestSimpleMap(bool simple)
	{
		m_SimpleMap = simple;
		PlayerPrefs.SetInt(UserPreferences.KEY_DISP_SIMPLE_MAP, simple ? 1 : 0);
		PlayerPrefs.Save();
		if (m_ChipRoot != null)
		{
			// The simple map shows the towns of its own list, not the chips.
			m_ChipRoot.SetActive(!m_SimpleMap);
		}
	}
}
