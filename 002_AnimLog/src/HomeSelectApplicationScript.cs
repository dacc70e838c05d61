using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The area select scene: whether it was opened to leave the alliance's area (from alliance
/// management) or to choose the first area, and the area chosen. It lists the areas of the world
/// (AllianceNationRegionList.do), one row each; the area tapped is kept by the scene's
/// AreaNumManager and EnterAreaScript, which waits inactive, is started to enter it.
/// </summary>
public class HomeSelectApplicationScript : MonoBehaviour
{
	// 離脱（同盟管理から）で開かれたか. false ならゲーム開始時のエリアセレクト.
	public bool m_AreaSelectEstrangementFlag = false;

	public UIScrollList		m_ScrollList;
	public GameObject		m_ItemPrefab;		// UIListItem

	private Dictionary<string, int>	m_AreaIds = new Dictionary<string, int>();

	void Awake()
	{
		// Read before any Start, so EnterAreaScript sees it when it sends the request.
		AppGlobal.GetAreaSelectEstrangement(ref m_AreaSelectEstrangementFlag);
	}

	void Start()
	{
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebAccessMain.Request(SimAllianceNationRegionList.callDelegate(true, RegionList_dlgt));
	}

	private CIResponse RegionList_dlgt(ServerWebRequest req)
	{
		SimRegionListResponse resp = new SimRegionListResponse();
		Dictionary<string, object> dic = new ServerSimpleJSON(req.stReturn, true).parse();
		SimIndicator.Stop();
		if (ServerUtility.CheckResultCode(dic, resp) != 0)
		{
			return resp;
		}
		resp.Parse(dic);
		if (resp.data.region_list == null)
		{
			return resp;
		}
		foreach (SIM_RegionList.SIM_RegionListItem region in resp.data.region_list)
		{
			GameObject row = Instantiate(m_ItemPrefab) as GameObject;
			UIListItem item = row.GetComponent<UIListItem>();
			item.Text = region.name;
			item.scriptWithMethodToInvoke = this;
			item.methodToInvoke = "PushArea";
			m_ScrollList.AddItem(row);
			m_AreaIds[region.name] = region.id;
		}
		return resp;
	}

	/// <summary>
	/// A row was tapped: its area is kept and entered.
	/// </summary>
	public void PushArea()
	{
		UIListItem item = m_ScrollList.SelectedItem as UIListItem;
		EnterAreaScript enter = GetComponentInChildren<EnterAreaScript>(true);
		// Once started, the entry is under way.
		if (item == null || enter.gameObject.activeSelf)
		{
			return;
		}
		HomeSelect.HomeSelectArea area = new HomeSelect.HomeSelectArea();
		area.id = m_AreaIds[item.Text];
		GetComponent<AreaNumManager>().Set(area);
		AppUtil.ForceSetActiveRecursively(enter.gameObject, true);
	}

	/// <summary>
	/// The area chosen: the one kept by the scene's AreaNumManager on this object.
	/// </summary>
	public HomeSelect.HomeSelectArea GetArea()
	{
		return GetComponent<AreaNumManager>().Get();
	}
}
