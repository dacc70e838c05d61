using UnityEngine;
using System;
using System.Collections;

//連合の国選択のウインドウです
/// <summary>
/// Lists the nations of the region given to Initialize; a tap on one sets it as the alliance's
/// nation and ends the window as OK with that nation as Result. Closing leaves Result null.
/// </summary>
[AddComponentMenu("")]
public class AllianceNationSelectWindowScript : PoleGenericWindowScript
{
	public ShopNetAccessScript		m_NetAccess;
	
	public	class CNetNationList : Shop.INetAccessRequest
	{
		protected SimAllianceNationListResponse m_Response = new SimAllianceNationListResponse();
		public SimAllianceNationListResponse ResponseData { get {return(m_Response);}}
		protected int m_region_id;
		
		public void Init(int region_id) { m_region_id = region_id; }
		
		public override CIResponse GetCIResponse() { return(m_Response); }
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { 
			return(SimAllianceNationList.callDelegate(true, dlgt, m_region_id));
		}
		
		public override void Parse(System.Collections.Generic.Dictionary<string, System.Object> dict) { m_Response.Parse(dict); }
	}
	
	public	class CNetNationRegist : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected int m_nation_id;
		
		public void Init(int nation_id) { m_nation_id = nation_id; }
		
		public override CIResponse GetCIResponse() { return(m_Response); }
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { 
			return(SimAllianceNationRegist.callDelegate(true, dlgt, m_nation_id));
		}
		
		// The reply carries no payload.
		public override void Parse(System.Collections.Generic.Dictionary<string, System.Object> dict) { }
	}
	
	//プレハブ
	public	GameObject		m_PrefabItem;
	
	//スクロールアイテム
	public	UIScrollList	m_ScrollList;
	
	//スライダー
	public	ArrowSliderScript	m_Slider;
	
	protected CNetNationList	m_NetNationList = new CNetNationList();
	protected CNetNationRegist	m_NetNationRegist = new CNetNationRegist();
	
	//設定された国
	protected NationDataBase.Nation m_Result;
	
	// 設定中
	protected bool m_IsBusy;
	
	public NationDataBase.Nation Result {
		get {return m_Result;}
	}
	
	//広域国を指定して国のリストを作る
	public void Initialize(SIM_RegionList.SIM_RegionListItem region)
	{
		StartCoroutine(CoList(region.id));
	}
	
	IEnumerator CoList(int region_id)
	{
		m_NetNationList.Init(region_id);
		yield return StartCoroutine(m_NetAccess.Access(m_NetNationList));
		if (m_NetNationList.IsError()) { yield break; }
		
		var list = m_NetNationList.ResponseData.nation_list;
		for (int i = 0; i < list.Length; ++ i) {
			var Item = Instantiate(m_PrefabItem) as GameObject;
			Item.GetComponentInChildren<AllianceNationListItemScript>().Init(list[i], Tapped);
			m_ScrollList.AddItem(Item);
		}
		
		m_Slider.AdjustSlider();
	}
	
	//アイテムがタップされた
	void Tapped(NationDataBase.Nation tapped)
	{
		// One registration at a time, and none once the window has ended.
		if (m_IsBusy || Status != STATUS.NONE) {
			return;
		}
		StartCoroutine(CoRegist(tapped));
	}
	
	IEnumerator CoRegist(NationDataBase.Nation nation)
	{
		m_IsBusy = true;
		m_NetNationRegist.Init(nation.id);
		yield return StartCoroutine(m_NetAccess.Access(m_NetNationRegist));
		m_IsBusy = false;
		// A refused nation leaves the window open for another choice.
		if (m_NetNationRegist.IsError()) { yield break; }
		
		m_Result = nation;
		SetResult(STATUS.OK);
	}
}
