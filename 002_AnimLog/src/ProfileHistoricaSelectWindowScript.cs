/*
 * Lists past-season records in a pop-up window so the player can pick one. Init must be called
 * before Start, which creates one list item per record, wires each item's tap to Tapped and then
 * adjusts the slider; with null records the list stays empty. A tap only stores the record in
 * SelectHistorica, and the caller polls that property and closes the window itself.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ProfileHistoricaSelectWindowScript : PoleGenericWindowScript {
    // リストアイテムプレハブ
	public GameObject				m_PrefabItem = null;
    // リスト
	public UIScrollList				m_ScrollList = null;
    // スライダー
	public ArrowSliderScript		m_Slider = null;

    // 戦歴デ－タ
    protected SIM_UserProfile.SIM_History[] m_Histories;
    // 選択された戦歴
    protected SIM_UserProfile.SIM_History m_SelectHistorica;
    public SIM_UserProfile.SIM_History SelectHistorica { get { return m_SelectHistorica; } set { m_SelectHistorica = value; } }

    public void Init(SIM_UserProfile.SIM_History[] hisotries)
    {
        m_Histories = hisotries;
    }
    
    // Use this for initialization
    void Start () {
        SelectHistorica = null;
        if (m_Histories != null) {
            for (int i = 0; i < m_Histories.Length; ++i)
            {
                GameObject instance = Instantiate(m_PrefabItem) as GameObject;
				instance.GetComponentInChildren<ProfileHistoricaListItemScript>().Init(m_Histories[i], Tapped);
                m_ScrollList.AddItem(instance);
            }
			m_Slider.AdjustSlider();
        }
	}

	// 戦歴タップ通知
	private void Tapped(SIM_UserProfile.SIM_History tapped)
	{
        SelectHistorica = tapped;
	}
}
