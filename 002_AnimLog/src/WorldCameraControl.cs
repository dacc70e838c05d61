using UnityEngine;

/// <summary>
/// The world map camera (object "WorldControl" of the "Map" scene): it shows the field map around
/// one field, jumps to the field the menus name and switches between the full map and the simple
/// map.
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

	private int					m_CenterFieldId;
	private bool				m_SimpleMap;
	private SIM_FieldMapData	m_FieldMapData;
	private bool				m_Requesting;


	void Awake()
	{
		m_SimpleMap = ServerComWork.UserPrefs.GetDispSimpleMap() != 0;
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
			AppGlobal.fieldID = m_CenterFieldId;
		}
		return resp;
	}

	/// <summary>
	/// Shows the simple map (true) or the full one, and keeps the choice.
	/// </summary>
	public void RequestSimpleMap(bool simple)
	{
		m_SimpleMap = simple;
		PlayerPrefs.SetInt(UserPreferences.KEY_DISP_SIMPLE_MAP, simple ? 1 : 0);
		PlayerPrefs.Save();
	}
}
