/*
 * A window that asks the server for the region list when it starts, fills a scroll list with one
 * item per region, and records the last region the player tapped in SelectItem. SelectItem stays
 * null until a tap, so a caller can poll it alongside the window status to learn the choice.
 */
using UnityEngine;
using System;
using System.Collections;

//連合広域国選択のウインドウです
[AddComponentMenu("")]
public class AllianceRegionSelectWindowScript : PoleGenericWindowScript
{
	public ShopNetAccessScript		m_NetAccess;
	
	/// <summary>
	/// Request object for the region list: the server reply is parsed into m_Response, which Start
	/// reads through ResponseData once the access has finished.
	/// </summary>
	public	class CNetRegionSelect : Shop.INetAccessRequest
	{
		protected SimRegionListResponse m_Response = new SimRegionListResponse();
		public SimRegionListResponse ResponseData { get {return(m_Response);}}
		public override CIResponse GetCIResponse() { return(m_Response); }
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { 
			return(SimAllianceNationRegionList.callDelegate(true, dlgt));
		}
		
		public override void Parse(System.Collections.Generic.Dictionary<string, System.Object> dict) { m_Response.Parse(dict); }		
	}
	
	//プレハブ
	public	GameObject		m_PrefabItem;
	
	//スクロールアイテム
	public	UIScrollList	m_ScrollList;
	
	//スライダー
	public	ArrowSliderScript	m_Slider;
	
	protected CNetRegionSelect	m_NetRegionList = new CNetRegionSelect();
	
	//選択された国
	protected SIM_RegionList.SIM_RegionListItem m_SelectItem;
	
	/// <summary>
	/// Selects the item.
	/// </summary>
	/// <value>The selected item.</value>
	public SIM_RegionList.SIM_RegionListItem SelectItem {
		get {return m_SelectItem;}
		set {m_SelectItem = value;}
	}
	
	//最初
	IEnumerator Start()
	{
		//国のリスト取得をリクエスト
		yield return StartCoroutine(m_NetAccess.Access(m_NetRegionList));
		// On a failed request no items are created and the slider is not adjusted, so nothing can
		// be picked from the list.
		if (m_NetRegionList.IsError()) { yield break; }
		
		var simdata = m_NetRegionList.ResponseData.data;
		
		//スクロールリストアイテムを作成する
		for (int i = 0; i < simdata.region_list.Length; ++ i) {
			var Item = Instantiate(m_PrefabItem) as GameObject;
			Item.GetComponentInChildren<AllianceRegionListItemScript>().Init(simdata.region_list[i], Tapped);
			m_ScrollList.AddItem(Item);
		}
		
		// Runs after every item is added so the slider matches the final list length.
		m_Slider.AdjustSlider();
	}
	
	//アイテムがタップされた
	void Tapped(SIM_RegionList.SIM_RegionListItem tapped)
	{
		SelectItem = tapped;
	}
}
