using UnityEngine;

/// <summary>
/// The chip the player puts or moves in the town: the tile type being placed (and how many), or
/// the facility being moved, the mode the city goes to after the confirm button, and the bonus
/// percentage shown over a selected facility.
/// </summary>
public class CityMoveChip : MonoBehaviour
{
	private CityTileDataBase.Type	m_PutType;
	private int						m_PutNum;
	private CityFacility.Data		m_MoveData;
	private bool					m_MoveMode;
	private City.EXEC_MODE			m_ModeAfterPush = City.EXEC_MODE.EM_NORMAL;
	private CityFacility.Data		m_BonusData;
	private float					m_BonusPercentage;
	private bool					m_IsShowBonus;


	/// <summary>
	/// Position in the 960 x 640 UI space (centre at 0, 0) of a world position seen by the town
	/// camera.
	/// </summary>
	public Vector3 GetScreenPosition(Vector3 world)
	{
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
			return Vector3.zero;
		}
		Vector3 screen = cam.WorldToScreenPoint(world);
		float rate = Mathf.Max(960f / AppGlobal.GetScreenWidth(), 640f / AppGlobal.GetScreenHeight());
		return new Vector3(
			(screen.x - AppGlobal.GetScreenWidth() * 0.5f) * rate,
			(screen.y - AppGlobal.GetScreenHeight() * 0.5f) * rate,
			screen.z);
	}

	/// <summary>
	/// Gets ready to put num chips of tile type settings.
	/// </summary>
	public void ReadyPut(CityTileDataBase.Type settings, int num)
	{
		m_PutType = settings;
		m_PutNum = num;
		m_MoveData = null;
		m_MoveMode = false;
		m_ModeAfterPush = City.EXEC_MODE.EM_NORMAL;
	}

	void Update()
	{
		City city = GetComponent<City>();
		if (city == null || city.Mode != City.EXEC_MODE.EM_PUT_FACILITY || m_PutType == null || m_PutNum <= 0)
		{
			return;
		}
		if (TouchManager.IsScrolling() == false && TouchManager.IsSingleTap())
		{
			Put(city, TouchManager.GetTapPosition());
		}
	}

	/// <summary>
	/// Puts the chosen facility on the free grid square under a screen position, in an open area:
	/// it stands there at level 0 while its build runs (the town's reload replaces it once the
	/// build is done, or takes it away when the server has no such build).
	/// </summary>
	private void Put(City city, Vector3 screen)
	{
		CityArea area = GetComponent<CityArea>();
		Vector3 position;
		if (!area.GetPositionFromScreen(screen, out position))
		{
			return;
		}
		int x, z;
		CityArea.GetGridPosition(position, out x, out z);
		if (!CityAreaEx.IsOpen(x, z) || !area.AddFacility(x, z, m_PutType.id, 0, true))
		{
			return;
		}
		CityFacility.Data data = area.GetFacility(x, z);
		int cp_num = city.GetBuildStatus() == City.BUILD_STATUS.OK_USE_CP ? 1 : 0;
		m_PutNum--;
		city.Mode = m_ModeAfterPush;
		GetComponent<CityFacility>().StartLevelUp(data, cp_num, 0);
	}

	/// <summary>
	/// Gets ready to move facility (null: the player picks one first).
	/// </summary>
	public void ReadyMove(CityFacility.Data facility)
	{
		m_MoveData = facility;
		m_PutType = (facility != null) ? facility.m_TileType : null;
		m_PutNum = (facility != null) ? 1 : 0;
	}

	/// <summary>
	/// Switches the chip to moving.
	/// </summary>
	public void SetMoveModeSetting()
	{
		m_MoveMode = true;
	}

	/// <summary>
	/// After the confirm button the city stays in move mode, so the next facility can be moved.
	/// </summary>
	public void ChangeTransitionAfterPushButton()
	{
		m_ModeAfterPush = City.EXEC_MODE.EM_MOVE_FACILITY;
	}

	/// <summary>
	/// Shows the support crystal bonus of the facility item.
	/// </summary>
	public void ShowBonusPercentage(CityFacility.Data item)
	{
		m_BonusData = item;
		City city = GetComponent<City>();
		m_BonusPercentage = (city != null && city.SupportBonus != null) ? city.SupportBonus.GetCrystalBonus(item.m_Id) : 0.0f;
		m_IsShowBonus = m_BonusPercentage > 0.0f;
	}

	public void HideBonusPercentage()
	{
		m_BonusData = null;
		m_IsShowBonus = false;
	}
}
