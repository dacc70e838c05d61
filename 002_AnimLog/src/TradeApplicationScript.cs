/*
 * Drives a resource trade screen with a slider and number field for each of stone, wood and iron.
 * One type, chosen by TapWood, TapStone or TapIron, is the target. Its slider is hidden and its
 * field disabled, and it shows the sum of the other amounts converted by the server trade rate.
 * Start hides the confirmation window and runs CoStart, which fetches the rate and current
 * resources through Access. A confirmed trade runs RequestTrade, which posts the amounts and
 * rebuilds the view from the reply. Access and TradeRequestDlgt share m_Mode, which Access polls
 * until the callback sets it back to normal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

public class TradeApplicationScript : MonoBehaviour {

	protected enum EXEC_MODE : byte
	{
		EM_NORMAL = 0,
		EM_SERVER_REQUEST,
		EM_ERROR,
		EM_MAX
	}
	
	/// <summary>
	/// While this is EM_SERVER_REQUEST, another Access call exits at once, so only one request is
	/// in flight.
	/// </summary>
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
	public UIManager m_uiManager;
	public UISlider[] m_Sliders;
	public UITextField[] m_NumInputFields;
	public GameObject[] m_GameObjectSliders;
	public GenericWindow m_ConfirmationWindow;
	public SpriteText m_TextTradeRateValue;
	public SimUI m_SimUI;
	/// <summary>
	/// Holds one of the TYPE_ constants and indexes m_Sliders, m_NumInputFields and
	/// m_GameObjectSliders, so those arrays must be ordered stone, wood, iron.
	/// </summary>
	private int m_ActiveType;

	private ServerWebRequest.ResponseDelegate m_dlgt = null;
	private TradeNetAccessScript.TradeResponse m_TradeRespData = null;

	/// <summary>
	/// These values serve both as array indices and as the trade type sent to the server.
	/// </summary>
	private const int TYPE_STONE = 0;
	private const int TYPE_WOOD = 1;
	private const int TYPE_IRON = 2;

	protected System.Action m_DlgtBackKey = null;
	/// <summary>
	/// Holds at most one extra back-key handler; any earlier one is removed first, so each push on
	/// QuitManager is matched by one pop.
	/// </summary>
	private void RegisterBackKeyDlgt(System.Action dlgt)
	{
		if (null == dlgt) return;
		UnregisterBackKeyDlgt();
		
		m_DlgtBackKey = dlgt;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(m_DlgtBackKey);
	}
	
	protected void UnregisterBackKeyDlgt()
	{
		if (null == m_DlgtBackKey) return;
		
		QuitManager.UnregisterBackDelegate(m_DlgtBackKey);
		QuitManager.PopBackDelegate();
		m_DlgtBackKey = null;
	}
		
	/// <summary>
	/// DestroyWindow undoes this registration.
	/// </summary>
	void Awake()
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapClose);
	}

	private IEnumerator CoStart()
	{
		if(m_uiManager)
			m_uiManager.LockInput();
		
		// Input stays locked until the first fetch finishes, so the controls cannot be used before
		// the rate and resource data exist.
		yield return StartCoroutine(Access(TradeNetAccessScript.ReqType.DEFAULT));

		InitView();

		if(m_SimUI != null && m_TradeRespData != null)
		{
			m_SimUI.SetResourceData(m_TradeRespData.m_data.resource);
		}

		if(m_uiManager)
			m_uiManager.UnlockInput();
			
		yield return null;
	}

	// Use this for initialization
	void Start () {
		GameObject simuiObject = GameObject.Find("SimUI");
		if(simuiObject != null)
		{
			m_SimUI = simuiObject.GetComponent(typeof(SimUI)) as SimUI;
		}
		// Wood is the default target, so its slider is hidden before any data arrives.
		m_ActiveType = TYPE_WOOD;
		SetActiveSlider(m_ActiveType,false);
		City.SetExternalTransferMode();
		
		m_ConfirmationWindow.Close();
		
		for(int i=0;i<m_NumInputFields.Length;i++)
		{
			m_NumInputFields[i].type = TouchScreenKeyboardType.NumberPad;
		}
		
		StartCoroutine(CoStart());
	}
		
	public IEnumerator Access(TradeNetAccessScript.ReqType req_type, int resource_type = 0, int stone = 0, int wood = 0, int iron = 0)
	{

		// A second call while a request is pending returns immediately without waiting for it.
		if(m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield break;
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		
		IndicatorView.Start();

		ServerWebAccessMain.Wakeup();
		
		m_dlgt = new ServerWebRequest.ResponseDelegate(TradeRequestDlgt);
		ServerWebRequest req = TradeNetAccessScript.callDelegate(true, m_dlgt, req_type, resource_type, stone, wood, iron);
		ServerWebAccessMain.Request(req);
		
		// TradeRequestDlgt sets m_Mode to EM_NORMAL, which ends this wait.
		while(m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		
		while(m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}

		IndicatorView.Stop();
	}
	
	private CIResponse TradeRequestDlgt(ServerWebRequest req)
	{
		// Each reply replaces the previous response object; on a failed request the new one
		// carries only the error text.
		m_TradeRespData = new TradeNetAccessScript.TradeResponse();
		
		if( req.isDone && req.error == null)
		{
			TradeNetAccessScript.TradeParse(req.stReturn, m_TradeRespData);
		}
		else
		{
			m_TradeRespData.error = req.error;
		}
		
		IndicatorView.Stop();
		m_Mode = EXEC_MODE.EM_NORMAL;
		return m_TradeRespData;
	}

	private IEnumerator RequestTrade()
	{
		if(m_uiManager)
			m_uiManager.LockInput();
		
		// Commas are stripped because the fields show grouped numbers such as "1,200". Group
		// separators of the current culture are accepted; text that does not parse counts as 0.
		int stone, wood, iron;
		int.TryParse(m_NumInputFields[TYPE_STONE].Text.Replace(",",string.Empty), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out stone);
		int.TryParse(m_NumInputFields[TYPE_WOOD].Text.Replace(",",string.Empty), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out wood);
		int.TryParse(m_NumInputFields[TYPE_IRON].Text.Replace(",",string.Empty), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out iron);
		
		// The target's own amount is forced to 0; with target wood and fields "1,200", "500" and
		// "300", the request sends stone 1200, wood 0 and iron 300.
		switch(m_ActiveType)
		{
		case TYPE_WOOD:
			wood = 0;
			break;
		case TYPE_STONE:
			stone = 0;
			break;
		case TYPE_IRON:			
			iron = 0;
			break;
		}

		yield return StartCoroutine(Access(TradeNetAccessScript.ReqType.TRADE, m_ActiveType, stone, wood, iron));

		// InitView zeroes every slider and field after the trade and shows the refreshed rate.
		InitView();

		if(m_SimUI != null && m_TradeRespData != null)
		{
			m_SimUI.SetResourceData(m_TradeRespData.m_data.resource);
		}

		if(m_uiManager)
			m_uiManager.UnlockInput();
	}
	
	private void InitView()
	{
		if (m_TradeRespData == null) return;
		
		// The rate is shown as the raw integer followed by the localized unit string.
		m_TextTradeRateValue.Text = m_TradeRespData.m_data.trade_rate + MLTable.GetString(ML.SYSTEM_STORE_TRANSACTION_UNIT);
		
		// All three controls are enabled and zeroed first, then the target is zeroed again and
		// hidden, so exactly one slider is inactive after each call.
		ResetSliders();
		SetActiveSlider(TYPE_WOOD,true);
		SetActiveSlider(TYPE_STONE,true);
		SetActiveSlider(TYPE_IRON,true);
		SetNumInputFieldText(TYPE_WOOD,0.0f);
		SetNumInputFieldText(TYPE_STONE,0.0f);
		SetNumInputFieldText(TYPE_IRON,0.0f);
		SetNumInputFieldActive(TYPE_WOOD,true);
		SetNumInputFieldActive(TYPE_STONE,true);
		SetNumInputFieldActive(TYPE_IRON,true);
	    SetNumInputFieldText(m_ActiveType, 0.0f);
	    SetActiveSlider(m_ActiveType,false);
		SetNumInputFieldActive(m_ActiveType,false);
	}
	
	private void SetNumInputFieldText(int type, float num)
	{
		// "{0:n0}" rounds to a whole number with the current culture's group separators, so 1200
		// shows as "1,200" under en-US.
		m_NumInputFields[type].Text = string.Format("{0:n0}", num);
	}
	
	private void SetNumInputFieldActive(int type, bool flag)
	{
		m_NumInputFields[type].controlIsEnabled = flag;
	}
	
	private void SetActiveSlider(int type, bool flag)
	{
		m_GameObjectSliders[type].SetActive(flag);
	}
	
	private float GetTradeRateResourceValue(float base_resource)
	{
		if (m_TradeRespData == null) return 0;
		// trade_rate is a percentage: at rate 50, 1000 resources give Floor(1000 * 0.5) = 500.
		return Mathf.Floor(base_resource * (m_TradeRespData.m_data.trade_rate * 0.01f));
	}
	
	private float GetResourceNowValue(int type)
	{
		// Returns 0 when the response or its resource data is missing, and otherwise the `now`
		// stock of the matching resource.
		if (m_TradeRespData == null) return 0;
		if (m_TradeRespData.m_data == null) return 0;
		if (m_TradeRespData.m_data.resource == null) return 0;
		float val = 0;
		switch (type)
		{
		case TYPE_WOOD:
			val = (float)m_TradeRespData.m_data.resource.wood.now;
			break;
		case TYPE_STONE:
			val = (float)m_TradeRespData.m_data.resource.stone.now;
			break;
		case TYPE_IRON:
			val = (float)m_TradeRespData.m_data.resource.iron.now;
			break;
		}
		return val;
	}
	
	private void SlideWood()
	{
		SlideResourceValue(TYPE_WOOD);
	}
	
	private void SlideStone()
	{
		SlideResourceValue(TYPE_STONE);
	}
	
	private void SlideIron()
	{
		SlideResourceValue(TYPE_IRON);
	}
	
	private void TapWood()
	{
		m_ActiveType = TYPE_WOOD;
		InitView();
	}
	
	private void TapStone()
	{
		m_ActiveType = TYPE_STONE;
		InitView();
	}
	
	private void TapIron()
	{
		m_ActiveType = TYPE_IRON;
		InitView();
	}
	
	private void SetSlider(int type, float slide_value)
	{
		m_Sliders[type].Value = slide_value;
	}
	
	private void ResetSlider(int type)
	{
		SetSlider(type, 0.0f);
	}
	
	private void ResetSliders()
	{
		ResetSlider(TYPE_WOOD);
		ResetSlider(TYPE_STONE);
		ResetSlider(TYPE_IRON);
	}
	
	/// <summary>
	/// Each resource is converted and floored separately before summing: stone 100 and iron 101 at
	/// rate 50 show 50 + 50 = 100 in the target field.
	/// </summary>
	private void SlideResourceValue(int type)
	{
		// All three amounts are recomputed because the target field shows their combined converted
		// value; the hidden target slider was reset to 0, so it adds nothing.
		float wood = GetSlideValue(TYPE_WOOD);
		float stone = GetSlideValue(TYPE_STONE);
		float iron = GetSlideValue(TYPE_IRON);
		
		//スライダー
		switch (type)
		{
		case TYPE_WOOD:
			SetNumInputFieldText(type, wood);
			break;
		case TYPE_STONE:
			SetNumInputFieldText(type, stone);
			break;
		case TYPE_IRON:				
			SetNumInputFieldText(type, iron);
			break;
		}
		//ラジオボタン
		SetNumInputFieldText(m_ActiveType, GetTradeRateResourceValue(wood) + GetTradeRateResourceValue(stone) + GetTradeRateResourceValue(iron));
	}
	
	private float GetSlideValue(int type)
	{
		// The slider value is a fraction of current stock: 0.25 of 1,000 gives 250.
		float num = Mathf.Floor(GetResourceNowValue(type) * m_Sliders[type].Value);
		return num;
	}

	private void TapTrade()
	{
		// Pushes a back-key level holding the cancel handler; both Ok and Cancel pop it.
		RegisterBackKeyDlgt(TapConfirmationWindowCancel);
		m_ConfirmationWindow.Open();
	}
	
	private void TapConfirmationWindowOk()
	{
		// StartCoroutine runs RequestTrade up to its first yield right away, so input is locked
		// before the window closes.
		StartCoroutine(RequestTrade());
		m_ConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}
	
	private void TapConfirmationWindowCancel()
	{
		m_ConfirmationWindow.Close();
		UnregisterBackKeyDlgt();
	}
		
	private void TapClose()
	{
		City.SetNormalMode();
		DestroyWindow();
	}
	
	public void DestroyWindow()
	{
		QuitManager.UnregisterBackDelegate(TapClose);
		QuitManager.PopBackDelegate();
		
		// Assumes this object sits two levels below the screen root. Every object under that root
		// whose name ends in Unity's "(Clone)" suffix is destroyed, including the root itself,
		// because GetComponentsInChildren includes it.
		GameObject destroy_object = gameObject.transform.parent.transform.parent.gameObject;
		foreach (Transform child in destroy_object.GetComponentsInChildren<Transform>())
		{
			if (child.gameObject.name.EndsWith("(Clone)")) {
				Destroy(child.gameObject);
			}
		}
	}
	
	public void EventWoodInputField()
	{
		InputFieldToSlider(TYPE_WOOD);
	}
	
	public void EventStoneInputField()
	{
		InputFieldToSlider(TYPE_STONE);
	}
	
	public void EventIronInputField()
	{
		InputFieldToSlider(TYPE_IRON);
	}
	
	private void InputFieldToSlider(int type)
	{
		int num = 0;
		// Commas are removed and text that cannot be parsed gives 0.
		int.TryParse(m_NumInputFields[type].Text.Replace(",",string.Empty), out num);
		
		float num_f = (float)num;
		
		// Entries above current stock are clamped and the field is rewritten; typing 5,000 while
		// holding 1,200 becomes 1,200.
		if (num_f > GetResourceNowValue(type))
		{
			num_f = GetResourceNowValue(type);
			SetNumInputFieldText(type, num_f);
		}
		// 300 out of 1,200 held gives a slider value of 0.25.
		float slider_value = num_f / GetResourceNowValue(type);
		
		SetSlider(type, slider_value);
	}
}
