using UnityEngine;

/// <summary>
/// Root of the "FieldMapDetail" scene (the detail of one field of the map): it loads the menus
/// (UICommon, whose side menus take their field-detail parts), asks the field's detail
/// (FieldMapDetail.do) into the left menu's territory, and offers what the field allows: a
/// fortress built on the player's land (chosen from the CityBuild list, FortressBuild.do), a
/// fortress removed (FortressRemove.do) or the land's terrain cleared (LandRemove.do); from it the
/// player goes to the town of that field or back to the map.
/// </summary>
public class FieldMapDetail : MonoBehaviour
{
	private int					m_FieldId;
	private bool				m_IsChanging;
	private SIM_FieldMapDetail	m_Detail;

	public int FieldId { get { return m_FieldId; } }
	public SIM_FieldMapDetail Detail { get { return m_Detail; } }

	void Awake()
	{
		int jump = AppGlobal.fieldMapDetailJumpID;
		m_FieldId = (jump != 0) ? jump : AppGlobal.fieldID;
		Application.LoadLevelAdditive("UICommon");
	}

	System.Collections.IEnumerator Start()
	{
		// The side menus make their field-detail parts at their Start, a frame after UICommon.
		UIMenuR_FieldMapDetail menu = null;
		while ((menu = FindObjectOfType(typeof(UIMenuR_FieldMapDetail)) as UIMenuR_FieldMapDetail) == null)
		{
			yield return null;
		}
		// The detail's own actions come here.
		UIButton build = menu.m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.BUILD];
		build.scriptWithMethodToInvoke = this;
		build.methodToInvoke = "PushBuild";
		UIButton destroy = menu.m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.DESTROY];
		destroy.scriptWithMethodToInvoke = this;
		destroy.methodToInvoke = "PushDestroy";
		RequestDetail();
	}

	private void RequestDetail()
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(SimFieldMapDetail.callDelegate(true, delegate(ServerWebRequest req)
		{
			SimFieldMapDetail.Response resp = new SimFieldMapDetail.Response();
			resp.Parse(req.stReturn);
			SimIndicator.Stop();
			if (resp.res_code == 0)
			{
				m_Detail = resp.m_Detail;
				UIMenuL menu_l = FindObjectOfType(typeof(UIMenuL)) as UIMenuL;
				menu_l.m_TerritoryInfoObject.Set(m_Detail);
				UIMenuR_FieldMapDetail menu = FindObjectOfType(typeof(UIMenuR_FieldMapDetail)) as UIMenuR_FieldMapDetail;
				menu.m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.BUILD].controlIsEnabled = m_Detail.is_fortress_build != 0;
				menu.m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.DESTROY].controlIsEnabled = m_Detail.is_fortress_destroy != 0 || m_Detail.is_land_remove != 0;
				menu.m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.OPERATE].controlIsEnabled = m_Detail.is_town_operate != 0;
			}
			return resp;
		}, m_FieldId));
	}

	/// <summary>
	/// The fortresses that may be built here are listed (CityBuild, under this root).
	/// </summary>
	public void PushBuild()
	{
		Application.LoadLevelAdditive("CityBuild");
	}

	/// <summary>
	/// Builds a fortress of tile type tile_id here; the detail is asked again.
	/// </summary>
	public void BuildFortress(int tile_id)
	{
		Send(SimFortressBuild.callDelegate(true, Done_dlgt, m_FieldId, AppGlobal.GetFortressTypeFromTileId(tile_id)));
	}

	/// <summary>
	/// Removes a fortress standing here, else clears the land's terrain.
	/// </summary>
	public void PushDestroy()
	{
		if (m_Detail == null)
		{
			return;
		}
		if (m_Detail.is_fortress_destroy != 0)
		{
			Send(SimFortressRemove.callDelegate(true, Done_dlgt, m_FieldId));
		}
		else if (m_Detail.is_land_remove != 0)
		{
			Send(SimLandRemove.callDelegate(true, Done_dlgt, m_FieldId));
		}
	}

	private void Send(ServerWebRequest req)
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(req);
	}

	// A refusal is shown by the error dialog; either way the detail is asked again.
	private CIResponse Done_dlgt(ServerWebRequest req)
	{
		CIResponse resp = new CIResponse();
		ServerUtility.CheckResultCode(new ServerSimpleJSON(req.stReturn, true).parse(), resp);
		SimIndicator.Stop();
		RequestDetail();
		return resp;
	}

	/// <summary>
	/// Goes to the town of this field.
	/// </summary>
	public void GotoCity()
	{
		if (m_IsChanging) { return; }
		m_IsChanging = true;
		AppGlobal.fieldID = m_FieldId;
		SceneTransitionScript.LoadLevel("City");
	}

	/// <summary>
	/// Goes back to the map, centred on this field.
	/// </summary>
	public void ReturnMap()
	{
		if (m_IsChanging) { return; }
		m_IsChanging = true;
		AppGlobal.fieldJumpID = m_FieldId;
		SceneTransitionScript.LoadLevel("Map");
	}
}
