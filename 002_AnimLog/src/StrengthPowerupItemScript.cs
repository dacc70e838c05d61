/*
 * Shows the item chosen as the base of the strengthening. Set fills the name, level, experience,
 * icon and two gauges, and SetIncrementalExpGaugeBar later previews added experience on the second
 * gauge. The name tap opens the shared detail window as a list row does, and the other tap hands
 * over to the application's TapPowerup. Set must run first, since the other members read
 * m_ItemList.
 */
using UnityEngine;

public class StrengthPowerupItemScript : MonoBehaviour {
    public StatusEquipStrengthApplicartionScript m_Application;
    public SpriteText m_NameText;
    public SpriteText m_LvText;
    public SpriteText m_ExpText;
    public SpriteText m_ResourseText;
    public StatusExpGaugeScript m_GaugeObj;	
	public StatusExpGaugeScript m_GaugeAddObj;
	public GameObject m_DetailObj;
	public UIScrollList m_ScrollList;//詳細ボタン操作時にこのスクロールリストを参照する（m_DetailWareListアイテムを強化素材にセットした状態で詳細窓を表示した時にスクロールできない問題を対応）
	public StatusIconScript	m_StatusIconScript;
	
    protected SIM_ItemList m_ItemList;
    protected Color m_PrevColor;
    protected ActUIDetailItem m_DetailWareList = null;

	// ------------------------------------------------------------
	// Startメソッド
	// ------------------------------------------------------------
	void Start () {
	}
	
	// 表示項目のセット
	public void Set( SIM_ItemList item_list ){
        m_ItemList = item_list;
		m_NameText.Text = StatusUtil.GetItemName(item_list.item_id);
        m_LvText.Text = "[#000000FF]" + StatusUtil.MakeItemLevelString(item_list);
		m_ExpText.Text = "[#000000FF]" + StatusUtil.MakeItemExpString(item_list);
		m_GaugeObj.SetGauge( item_list.next_exp, item_list.exp );
		// Both gauges start at the current experience, so no gain shows until
		// SetIncrementalExpGaugeBar runs.
		m_GaugeAddObj.SetGauge( item_list.next_exp, item_list.exp );
		m_StatusIconScript.SetData( item_list.item_id );
	}
	
	// 切り離しボタンがTapイベント
	private void Tap(){
		m_Application.TapPowerup();
	}
	
	// 名称がTapイベント
    public void TapName()
    {
        // Needs both the detail object and the scroll list, and opens at most one window at a
        // time.
        if (m_DetailObj == null || m_ScrollList == null) { return; }
        if (m_DetailWareList != null) { return; }

        m_DetailWareList = m_DetailObj.GetComponent<ActUIDetailItem>();

        m_Application.UpdateDetailList(m_DetailObj, OnDetailDestroy);

        m_DetailWareList.UpdateView(m_ItemList.item_id, ActUIDefaultItem.GetItemName(m_ItemList.item_id), false);

        m_DetailWareList.UpdateView(m_ItemList);
        m_Application.UpdateDetailListRepositionItems();
        
        m_PrevColor = m_NameText.Color;
        m_NameText.Color = Color.yellow;

    }

    void OnDetailDestroy()
    {
        m_DetailWareList = null;

        if (m_NameText != null)
        {
            m_NameText.Color = m_PrevColor;
        }
    }

    void OnDestroy()
    {
        if (m_DetailWareList != null)
        {
            m_DetailWareList = null;
        }
    }

    //加算経験値分のゲージを表示
    public void SetIncrementalExpGaugeBar(float fAddExp){
    	m_GaugeObj.SetGauge( m_ItemList.next_exp, m_ItemList.exp);
    	if(fAddExp > 0){
    		// The preview is capped at next_exp; e.g. with next_exp 100 and exp 60, adding 70
    		// shows 100 and adding 20 shows 80.
    		float	fExp = Mathf.Min((float)m_ItemList.next_exp,(m_ItemList.exp + fAddExp));
    		m_GaugeAddObj.SetGauge( m_ItemList.next_exp, fExp);
			// The base gauge's right bar is hidden whenever it is not on the Default layer.
			if(m_GaugeObj.m_GageBarRight.gameObject.layer != LayerMask.NameToLayer("Default")){
				ActUIUtil.SetDisp( m_GaugeObj.m_GageBarRight.gameObject, false);
			}
    	}else{
			// When the gain is not positive, the preview gauge is emptied and only the base gauge
			// shows.
			m_GaugeAddObj.SetGauge( m_ItemList.next_exp, 0f);
		}
    }
}
