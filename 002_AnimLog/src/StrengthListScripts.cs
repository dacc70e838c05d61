/*
 * Drives one row of the strengthening item list. Set fills the texts and icon from an SIM_ItemList
 * and disables the check toggle of equipped items. TapCheck adds or removes the row's index in the
 * application's selection, and TapName opens the shared detail window. SetPowerupObj, reached from
 * a drop in the drag script, makes this item the application's base item. Update undoes the row's
 * raised depth and set icon once the application's base id no longer matches, and isHitCheck tests
 * drop positions against the power-up list.
 */
using UnityEngine;

public class StrengthListScripts : MonoBehaviour {
    public StatusEquipStrengthApplicartionScript m_Application;
    public SpriteText m_NameText;
	public SpriteText m_IconNameText;
    public SpriteText m_LvText;
    public SpriteText m_EquipLvText;
    public UIStateToggleBtn m_EnableButton;
	public GameObject m_SetIcon;
	public GameObject m_EquipIcon;
	public int m_EquipFlag;
	public int m_ItemId;
	public int m_Type;
	public bool m_CheckFlag;
	public GameObject m_DetailObj;
	public GameObject m_PowerupObj;
	public int m_UniqeID;
    public int m_SelectIndex;
	public StatusIconScript m_StatusIconScript;
	public int m_Category;
	public bool	m_SetFlag;
    public StatusStrengthItemSetDraggedScript m_StatusStrengthItemSetDraggedScript;

    public SIM_ItemList m_ItemList = new SIM_ItemList();
    protected Color m_PrevColor;
    protected ActUIDetailItem m_DetailWareList = null;

	// ------------------------------------------------------------
	// Startメソッド
	// ------------------------------------------------------------
	void Start () {
        ActUIUtil.SetSESelect(m_EnableButton);
	}
	
	// 表示項目のセット
	public void Set( SIM_ItemList item_list, int index ){
		m_ItemList = item_list;
		m_NameText.Text = StatusUtil.GetItemName(item_list.item_id);
		m_LvText.Text = "[#000000ff]" + StatusUtil.MakeItemLevelString(item_list);
        m_EquipLvText.Text = "[#000000ff]" + StatusUtil.MakeItemEquipLevelString(item_list, false);

        bool full_support = item_list.is_set != 0 ? true : false;
		m_ItemId = item_list.item_id;
		m_UniqeID = item_list.uniq_id;
		m_StatusIconScript.SetData(item_list.item_id);

		// Unequipped rows lose the equip icon. It is detached before Destroy because Destroy only
		// takes effect at the end of the frame, so the row's hierarchy drops it at once.
		if(item_list.equip_flg == 0){
			if(m_EquipIcon){
				m_EquipIcon.transform.parent = null;
				Destroy(m_EquipIcon);
				m_EquipIcon = null;
			}
		}else{
			// Equipped rows push the toggle back by 10 on z and disable it, so they cannot be
			// checked; each further Set call adds another 10.
			Vector3 v = m_EnableButton.gameObject.transform.localPosition;
			v += new Vector3 (0,0,10);
			m_EnableButton.gameObject.transform.localPosition = v;
			m_EnableButton.controlIsEnabled = false;
		}

		if(m_SetIcon){
			// Scale one shows the set icon and scale zero hides it, following m_CheckFlag.
			m_SetIcon.transform.localScale = (m_CheckFlag == true)?Vector3.one:Vector3.zero;
		}
		if(full_support == false){
			Color color = new Color(0.7f,0.7f,0.7f,1);
			m_NameText.Color = color;
		}
        m_SelectIndex = index;
	}
	
	// 表示項目のセット
	public void Set( SIM_ItemList item_list, int index, int category){
		m_ItemList = item_list;
		m_NameText.Text = StatusUtil.GetItemName(item_list.item_id);
        // Unlike the two-argument Set, this one adds no black color prefix, does not touch the set
        // icon, and records the category.
        m_LvText.Text = StatusUtil.MakeItemLevelString(item_list);
        m_EquipLvText.Text = StatusUtil.MakeItemEquipLevelString(item_list, false);
		bool full_support = item_list.is_set != 0 ? true : false;
		m_ItemId = item_list.item_id;
		m_UniqeID = item_list.uniq_id;
		m_StatusIconScript.SetData(item_list.item_id);

		if(item_list.equip_flg == 0){
			if(m_EquipIcon){
				m_EquipIcon.transform.parent = null;
				Destroy(m_EquipIcon);
				m_EquipIcon = null;
			}
		}else{
			Vector3 v = m_EnableButton.gameObject.transform.localPosition;
			v += new Vector3 (0,0,10);
			m_EnableButton.gameObject.transform.localPosition = v;
			m_EnableButton.controlIsEnabled = false;
		}

		if(full_support == false){
			Color color = new Color(0.7f,0.7f,0.7f,1);
			m_NameText.Color = color;
		}
        m_SelectIndex = index;
		m_Category = category;
	}

	
    // ------------------------------------------------------------
    // 詳細ウィンドウ表示
    // ------------------------------------------------------------
    private void SetDetailInfo()
    {
        // Only one detail window per row; a second tap while it is open does nothing.
        if(m_DetailWareList != null){
            return;
        }

        m_DetailWareList = m_DetailObj.GetComponent<ActUIDetailItem>();

        // OnDetailDestroy is handed over so the row learns when the window closes; it then clears
        // m_DetailWareList and restores the name color.
        m_Application.UpdateDetailList(m_DetailObj, OnDetailDestroy);

        m_DetailWareList.UpdateView(m_ItemList.item_id, ActUIDefaultItem.GetItemName(m_ItemList.item_id), false);

        m_DetailWareList.UpdateView(m_ItemList);
        m_Application.UpdateDetailListRepositionItems();
        
        m_PrevColor = m_NameText.Color;
        m_NameText.Color = Color.yellow;
    }

    void OnDestroy()
    {
        if (m_DetailWareList != null)
        {
            // If the window is still open, null replaces the object and callback that
            // SetDetailInfo registered.
            m_Application.UpdateDetailList(null, null);
            m_DetailWareList = null;
        }
    }

    void OnDetailDestroy()
    {
        m_DetailWareList = null;

        if (m_NameText != null)
        {
            m_NameText.Color = m_PrevColor;
        }
    }

	public void TapCheck(){
		// Only rows with m_EquipFlag 0 change the selection; the toggle's current state decides
		// whether the index is appended or removed.
		if(m_EquipFlag == 0){
			m_CheckFlag = (m_EnableButton.StateNum == m_EnableButton.GetStateIndex("ON")) ? true : false;
            if (m_CheckFlag) {
                m_Application.AppendSelectItem(m_SelectIndex, m_ItemList);
            } else {
                m_Application.RemoveSelectItem(m_SelectIndex);
            }
		}
        m_StatusStrengthItemSetDraggedScript.UpdateCheckFlag();
	}
	
	public void TapName(){
		SetDetailInfo();
	}
	
	//強化アイテムの選択表示更新
	public void SetIconText(){
		m_IconNameText.Text = m_NameText.Text;
	}
	
	//パワーアップアイテムへセット
	public void SetPowerupObj(bool bListUpdate){
		// The toggle is forced OFF and the index is dropped from the selection, so the base item
		// is not also in the selection.
		m_EnableButton.ForceSetState(m_EnableButton.GetStateIndex("OFF"));
		m_Application.RemoveSelectItem(m_SelectIndex);
		m_Application.SetBaseUniqeID(m_ItemList.uniq_id);
        if (bListUpdate) {
            m_Application.UpdatePowerUpItem(m_ItemList);
        }
		m_SetFlag = true;
		// z 5.5 moves the row while it is the base item; Update returns it to 0.
		gameObject.transform.localPosition = new Vector3(
			gameObject.transform.localPosition.x,
			gameObject.transform.localPosition.y,
			5.5f);
		DisplaySetIcon(true);
	}
	
	//判定用
	public bool callBackPowerupFlag(){
		if(m_Application.CheckBaseUniqeID(m_ItemList.uniq_id)){
			return true;
		}
		return false;
	}
	
	void Update() {
		// Once the application's base id differs from this item's uniq_id, depth and set icon are
		// reset; m_SetFlag itself stays true.
		if(m_SetFlag && !callBackPowerupFlag()){
			gameObject.transform.localPosition = new Vector3(
				gameObject.transform.localPosition.x,
				gameObject.transform.localPosition.y,
				0f);
				DisplaySetIcon(false);
		}
	}
	
	//セットアイコン表示
	private void DisplaySetIcon(bool flag){
		if(m_SetIcon){
			m_SetIcon.transform.localScale = (flag == true)?Vector3.one:Vector3.zero;
		}
	}
	
	//パワーアップ素材格納ウィンドウに挿入するかの判定
	public bool isHitCheck(Vector3 pos){
		// Works in world space on x and y only; e.g. with the list at the origin and collider size
		// 200x100, the half size is 100x50, so (80,-40) hits and (120,0) misses.
		pos -= m_Application.m_PowerupList.transform.position;
		Vector3 size = m_Application.m_PowerupList.GetComponent<BoxCollider>().size*0.5f;
		if (	pos.x >= -size.x && pos.x <= size.x &&
				pos.y >= -size.y && pos.y <= size.y){
			return true;
		}
		return false;
	}
}
