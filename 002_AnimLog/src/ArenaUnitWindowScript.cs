/*
 * Shows a popup with the player's current arena unit for one arena mode. It also shows a message
 * line that includes the play code when the server sends one. The opener sets Mode, and Start maps
 * it to a regulation id, requests the duel entry and then places commander and monster cards into
 * slot objects. Awake registers TapClose as the back-key handler. Any button tap sets a status,
 * and Update destroys the window 0.25 s later after undoing that registration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaUnitWindowScript : MonoBehaviour {

    /// <summary>
    /// The default, Duel, has no entry in s_ModeRegulation, so Mode must be set to one of that
    /// table's keys before Start runs, or the lookup throws.
    /// </summary>
    private AppGlobal.ArenaTransition m_Mode = AppGlobal.ArenaTransition.Duel;
	public AppGlobal.ArenaTransition Mode { get { return (m_Mode); } set { m_Mode=value; } }

	public ShopNetAccessScript m_NetAccess; // ネットアクセス
	protected CNetArenaDuelEntry m_NetArenaDuelEntry = new CNetArenaDuelEntry();

	public GameObject SlotCommander;
	public GameObject SlotBU;
	public GameObject SlotBC;
	public GameObject SlotBD;
	public GameObject SlotFU;
	public GameObject SlotFC;
	public GameObject SlotFD;
	public GameObject m_PrefabCommander;
	public GameObject m_PrefabMonster;
	public GameObject m_PrefabGenericWindow;
	public SpriteText m_Text;

    public enum STATUS
    {
        NONE = 0,
        OK,
        CANCEL,
        CLOSE,
    };

    protected STATUS m_Status;
    /// <summary>
    /// Regulation ids sent with the duel entry request, keyed by the transitions that the arena top
    /// screen produces.
    /// </summary>
    public readonly Dictionary<AppGlobal.ArenaTransition, int> s_ModeRegulation = new Dictionary<AppGlobal.ArenaTransition, int> {
        { AppGlobal.ArenaTransition.Rank,   10 },
        { AppGlobal.ArenaTransition.Event, 0},
        { AppGlobal.ArenaTransition.Free,   2 },
        { AppGlobal.ArenaTransition.Trial,  98 },
        { AppGlobal.ArenaTransition.Raid,   100 },
		{ AppGlobal.ArenaTransition.DebrisRaid, 99},
    };

	// ----------------------------------------------------
	// アリーナ（鬼人激突戦）情報構造体
	// ----------------------------------------------------
	public class CNetArenaDuelEntry : Shop.INetAccessRequest
	{
		public int m_regulation_id;

		protected SimArenaDuelEntryResponse m_Response = new SimArenaDuelEntryResponse();
		public SimArenaDuelEntryResponse ResponseData { get { return m_Response; } }
	
		public override CIResponse GetCIResponse(){ return( m_Response ); }
		/// <summary>
		/// The request is built with m_regulation_id, so Start sets that field before calling
		/// Access.
		/// </summary>
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ){ return( SimArenaDuelEntry.callDelegate( true, dlgt, m_regulation_id ) ); }
		public override void Parse( Dictionary<string,object> dict ){ m_Response.Parse( dict ); }
	}

	private void AttachCard(SIM_Commander cmd)
	{
		var item_obj = Instantiate(m_PrefabCommander) as GameObject;
		// Parenting before zeroing local position, rotation and scale centres the card exactly on
		// the slot.
		item_obj.transform.parent = SlotCommander.transform;
		item_obj.transform.localPosition = Vector3.zero;
        item_obj.transform.localRotation = Quaternion.identity;
        item_obj.transform.localScale = Vector3.one;
		CardCommanderInitializeScript cmd_comp = item_obj.GetComponent<CardCommanderInitializeScript>();
		cmd_comp.Initialize(cmd, false);
	}

	private void AttachCard(SIM_Monster mns, GameObject slot)
	{
		var item_obj = Instantiate(m_PrefabMonster) as GameObject;
		item_obj.transform.parent = slot.transform;
		item_obj.transform.localPosition = Vector3.zero;
		item_obj.transform.localRotation = Quaternion.identity;
        item_obj.transform.localScale = Vector3.one;
		CardMonsterInitializeScript mns_comp = item_obj.GetComponent<CardMonsterInitializeScript>();
		mns_comp.Initialize(mns, CardMonsterInitializeScript.Display.HeadCount);
	}

	/// <summary>
	/// Places a card that spans two slots at the midpoint of the two slots' world positions.
	/// </summary>
	private void AttachCard(SIM_Monster mns, GameObject slotF, GameObject slotB)
	{
		var item_obj = Instantiate(m_PrefabMonster) as GameObject;
		Vector3 pos = (slotF.transform.position + slotB.transform.position) * 0.5f;
		// There is no parent yet, so local position equals world position. Assigning
		// transform.parent then keeps that world position, which leaves the card at the midpoint
		// under slotF.
		item_obj.transform.localPosition = pos;
		item_obj.transform.parent = slotF.transform;
		item_obj.transform.localRotation = Quaternion.identity;
		item_obj.transform.localScale = Vector3.one;
		CardMonsterInitializeScript mns_comp = item_obj.GetComponent<CardMonsterInitializeScript>();
		mns_comp.Initialize(mns, CardMonsterInitializeScript.Display.HeadCount);
	}
	
	/// <summary>
	/// Position bits for a six-cell grid. Bits 0–2 are the front column's up, centre and down
	/// cells. The same flags shifted by 3 are the back column.
	/// </summary>
	const int MASK_UP     = 1;
	const int MASK_CENTER = 2;
	const int MASK_DOWN   = 4;
	/// <summary>
	/// Counts set bits among the low six. More than one means a multi-cell monster. For example, 18
	/// (centre front plus centre back) counts 2 and gives true.
	/// </summary>
	private bool CheckLSize(int posmask)
	{
		int cnt = 0;
		for (int i = 0; i < 3 * 2; i++){
			if ((posmask & (1 << i)) != 0){
				cnt++;
			}			
		}
		return 1 < cnt;
	}

	/// <summary>
	/// Expects a single isolated bit value, not a bit index. Any other value falls back to SlotFU.
	/// </summary>
	private void GetPos(int bit, out GameObject obj)
	{
		switch(bit){
		case MASK_UP	     : obj = SlotFU; break;
		case MASK_CENTER	 : obj = SlotFC; break;
		case MASK_DOWN		 : obj = SlotFD; break;
		case (MASK_UP << 3)  : obj = SlotBU; break;
		case (MASK_CENTER<<3): obj = SlotBC; break;
		case (MASK_DOWN  <<3): obj = SlotBD; break;
		default			     : obj = SlotFU; break;
		}
	}

	/// <summary>
	/// Uses the lowest set bit, so a front cell wins over a back cell. An empty mask gives SlotFU.
	/// </summary>
	private void GetPosFromMask(int posmask, out GameObject obj)
	{
		obj = null;
		for (int i = 0; i < 3 * 2; i++){
			int mask = posmask & (1 << i);
			if (mask != 0){
				GetPos(mask, out obj);
				return;
			}
		}
		GetPos(0, out obj);
	}

	/// <summary>
	/// The lowest set bit fills obj1 and the next fills obj2. With 18, obj1 is SlotFC and obj2 is
	/// SlotBC, and the method returns as soon as both are found.
	/// </summary>
	private void Get2PosFromMask(int posmask, out GameObject obj1, out GameObject obj2)
	{
		obj1 = null;
		obj2 = null;
		for (int i = 0; i < 3 * 2; i++){
			int mask = posmask & (1 << i);
			if (mask != 0){
				if (obj1 == null){
					GetPos(mask, out obj1);
				}else{
					GetPos(mask, out obj2);
				}
				if (obj1 != null && obj2 != null){
					return;
				}
			}
		}
		GetPos(0, out obj1);
		GetPos(3, out obj2);
	}

	/// <summary>
	/// Monsters covering several cells get one card between the first two cells. Single-cell
	/// monsters go straight into their slot.
	/// </summary>
	private void AttachCard(SIM_Monster mns, int posmask)
	{
		if (CheckLSize(posmask)){
			GameObject objF, objB;
			Get2PosFromMask(posmask, out objF, out objB);
			AttachCard(mns, objF, objB);
		}else{
			GameObject obj;
			GetPosFromMask(posmask, out obj);
			AttachCard(mns, obj);
		}
	}
	
	/// <summary>
	/// Linear search by unique id. Returns null when the id is absent, and callers skip those
	/// entries.
	/// </summary>
	private SIM_Monster FindMonsterFromID(SIM_Monster[] monsters, long uniq_id)
	{
		for (int i = 0; i < monsters.Length; i++){
			if (monsters[i].uniqData.u_id == uniq_id){
				return (monsters[i]);
			}
		}
		return (null);
	}

	private SIM_Commander FindCommanderFromID(SIM_Commander[] commanders, long uniq_id)
	{
		for (int i = 0; i < commanders.Length; i++){
			if (commanders[i].uniqData.u_id == uniq_id){
				return (commanders[i]);
			}
		}
		return (null);
	}

	private void Setup(SIM_ArenaDuelEntry response)
	{
		// Only the first unit is shown. An empty or missing unit list leaves the slots empty.
		if (response.units == null || response.units.Length <= 0) { return; }
		var unit = response.units[0];
		for(int i = 0; i < unit.monsters.Length; i++){
			SIM_Monster mns = FindMonsterFromID(response.monsters, unit.monsters[i].uniq_id);
			if (mns != null){
				AttachCard(mns, unit.monsters[i].posmask);
			}
		}
		// The commander is looked up the same way and added only if it is found.
		SIM_Commander cmd = FindCommanderFromID(response.commanders, unit.commander.uniq_id);
		if (cmd != null){
			AttachCard(cmd);
		}
	}

    public STATUS Status
    {
        get { return (m_Status); }
    }

    void SetInvokeMethod(GameObject obj, string method)
    {
        if (obj == null) { return; }
        var button = obj.GetComponent<UIButton>();
        if (button == null) { return; }
        // Routes the prefab's button to this script's tap handler by method name.
        button.scriptWithMethodToInvoke = this;
        button.methodToInvoke = method;
    }
    void Centering(GenericWindow window)
    {
        // Centres the text area inside the window. For example, a 400 x 600 window with a 300 x
        // 500 text area gives an offset of (50, -50), since y grows upward.
        window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2.0f;
        window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2.0f;
    }

    private void Awake()
    {
        m_Status = STATUS.NONE;
        // Pushing first gives this window its own back-key layer, and TapClose becomes its
        // handler. Both exits undo this in reverse order.
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(TapClose);
    }
    private void TapOK()
    {
        // Once any status is set, further taps are ignored, so the close sequence starts only
        // once.
        if (m_Status != STATUS.NONE) { return; }
        m_Status = STATUS.OK;
        m_Timer = 0.0f;
    }
    private void TapCancel()
    {
        if (m_Status != STATUS.NONE) { return; }
        m_Status = STATUS.CANCEL;
        m_Timer = 0.0f;
    }
    private void TapClose()
    {
        if (m_Status != STATUS.NONE) { return; }
        m_Status = STATUS.CLOSE;
        m_Timer = 0.0f;
    }

    protected float m_Timer;
    protected GameObject m_Window;

    void Update()
    {
        if (m_Status == STATUS.NONE)
        {
            return;
        }
        // The 0.25 s delay starts when a button is tapped and ends with teardown.
        m_Timer += Time.deltaTime;
        if (m_Timer < 0.25f)
        {
            return;
        }
        QuitManager.UnregisterBackDelegate(TapClose);
        QuitManager.PopBackDelegate();
        Destroy(this.gameObject);
    }

    private void SetupWindow()
    {
		var obj = Instantiate(m_PrefabGenericWindow) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
        var comp = obj.GetComponent<GenericWindow>();
        if (comp)
        {
            comp.m_WindowSize = new Vector2(400.0f, 600.0f);
            comp.m_IsBgPlate = true;
            comp.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
            // Wrapping at the text area width keeps long lines inside the centred area.
            comp.m_SystemFontSprite.m_WrappingWidth = comp.m_SystemFontSprite.m_TextAreaSize.x;
            comp.m_SystemFontSprite.m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
            comp.m_IsCloseButton = true;

            Centering(comp);
            SetInvokeMethod(comp.m_OkButton, "TapOK");
            SetInvokeMethod(comp.m_CancelButton, "TapCancel");
            SetInvokeMethod(comp.m_CloseButtonObject, "TapClose");
        }

        var mes = MLTable.GetString( 2280 );
        // The play code line is appended only when the server sent a non-empty code. It replaces
        // the [VALUE] token in the localized string.
        if (m_NetArenaDuelEntry.ResponseData.data.play_code != string.Empty)
        {
            mes += "\n" + MLTable.GetString(2281).Replace("[VALUE]", m_NetArenaDuelEntry.ResponseData.data.play_code);
        }

        m_Text.Text = mes;
        m_Text.gameObject.SetActive(true);
    }

// ----------------------------------------------------
// MonoBehaviour関数
// ----------------------------------------------------
	
	IEnumerator Start () {
		// The regulation for the current mode must be set on the request before Access builds it.
		m_NetArenaDuelEntry.m_regulation_id = s_ModeRegulation[Mode];
		yield return StartCoroutine( m_NetAccess.Access( m_NetArenaDuelEntry ) );
        // On a request error, the window removes its back-key registration and destroys itself
        // without showing anything.
        if (m_NetArenaDuelEntry.IsError())
        {
            QuitManager.UnregisterBackDelegate(TapClose);
            QuitManager.PopBackDelegate();
            Destroy(this.gameObject);
            yield break;
        }

        // The cards are placed before the window text is set.
        Setup(m_NetArenaDuelEntry.ResponseData.data);
        SetupWindow();
	}
}
