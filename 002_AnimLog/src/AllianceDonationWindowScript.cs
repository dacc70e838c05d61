using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The donation window of the alliance top: shows the wood, stone and iron the player holds and
/// takes the amounts to give. OK sends the donation and ends the window as OK once the server has
/// taken it (a refused donation leaves the window open); Cancel and Close end it at once.
/// </summary>
[AddComponentMenu("")]
public class AllianceDonationWindowScript : MonoBehaviour
{
	public	class CNetDonate : Shop.INetAccessRequest
	{
		protected SimAllianceDonateResponse m_Response = new SimAllianceDonateResponse();
		public SimAllianceDonateResponse ResponseData { get {return(m_Response);}}
		protected int m_wood, m_stone, m_iron;
		
		public void Init(int wood, int stone, int iron) { m_wood = wood; m_stone = stone; m_iron = iron; }
		
		public override CIResponse GetCIResponse() { return(m_Response); }
		
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) { 
			return(SimAllianceDonate.callDelegate(true, dlgt, m_wood, m_stone, m_iron));
		}
		
		public override void Parse(Dictionary<string, System.Object> dict) { m_Response.Parse(dict); }
	}
	
	/// <summary>
	/// NONE (MAX) while the window is open.
	/// </summary>
	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE,
		MAX = NONE,
	};
	
	//手持ちの資源
	public	SpriteText				m_TextWood;
	public	SpriteText				m_TextStone;
	public	SpriteText				m_TextIron;
	
	//寄付する量
	public	SystemTextFieldScript	m_EditWood;
	public	SystemTextFieldScript	m_EditStone;
	public	SystemTextFieldScript	m_EditIron;
	
	protected	AllianceAppBaseScript	m_AppScript;
	protected	CNetDonate				m_NetDonate = new CNetDonate();
	protected	bool					m_IsBusy;
	protected	STATUS					m_Status;
	
	public STATUS Status
	{
		get { return m_Status; }
	}
	
	void Awake()
	{
		m_Status = STATUS.NONE;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}
	
	void OnDestroy()
	{
		// Ended windows have popped their back action already.
		if (m_Status == STATUS.NONE) {
			QuitManager.UnregisterBackDelegate(TapClose);
			QuitManager.PopBackDelegate();
		}
	}
	
	/// <summary>
	/// Takes the screen whose network access sends the donation, and shows the resources the
	/// alliance data came with.
	/// </summary>
	public void Init(AllianceAppBaseScript app, SIM_Alliance sim)
	{
		m_AppScript = app;
		if (sim != null && sim.resource != null) {
			SetResource(sim.resource);
		}
	}
	
	void SetResource(SIM_ResourceData resource)
	{
		m_TextWood.Text		= ((long)resource.wood.now).ToString();
		m_TextStone.Text	= ((long)resource.stone.now).ToString();
		m_TextIron.Text		= ((long)resource.iron.now).ToString();
	}
	
	// An empty or unreadable field gives 0.
	static int Amount(SystemTextFieldScript field)
	{
		int value;
		if (field == null || !int.TryParse(field.Text, out value)) {
			return 0;
		}
		return value;
	}
	
	void SetResult(STATUS status)
	{
		if (m_Status != STATUS.NONE) {
			return;
		}
		m_Status = status;
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
	}
	
	// Called from inspector
	void TapOK()
	{
		if (m_IsBusy || m_Status != STATUS.NONE) {
			return;
		}
		StartCoroutine(CoDonate());
	}
	
	IEnumerator CoDonate()
	{
		m_IsBusy = true;
		m_NetDonate.Init(Amount(m_EditWood), Amount(m_EditStone), Amount(m_EditIron));
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetDonate));
		m_IsBusy = false;
		if (m_NetDonate.IsError()) {
			yield break;
		}
		SetResource(m_NetDonate.ResponseData.m_data);
		SetResult(STATUS.OK);
	}
	
	// Called from inspector
	void TapCancel()
	{
		if (m_IsBusy) return;
		SetResult(STATUS.CANCEL);
	}
	
	// Called from inspector
	void TapClose()
	{
		if (m_IsBusy) return;
		SetResult(STATUS.CLOSE);
	}
}
