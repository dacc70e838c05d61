/*
 * Fills a territory detail panel from a SIM_FieldMapDetail. Set clears the shared text manager,
 * queues every label through SetText, then renders once. It shows level, name, coordinates,
 * defense, resource totals summed from tiles, owner, alliance and parent alliance. The kept
 * land_info supplies the ids for the profile and alliance buttons, which open menus through the
 * MenuD UICommon.
 */
using UnityEngine;

public class UIInfoTerritory : MonoBehaviour
{
	public SimpleSpriteSystemFontUV	m_Level = null;			// 都市レベル
	public SimpleSpriteSystemFontUV	m_FieldName = null;		// 領地の名前
	public SimpleSpriteSystemFontUV	m_Coordinate = null;		// X,Y座標
	public SimpleSpriteSystemFontUV	m_Wood = null;			// 木
	public SimpleSpriteSystemFontUV	m_Stone = null;			// 石
	public SimpleSpriteSystemFontUV	m_Iron = null;			// 鉄
	public SimpleSpriteSystemFontUV	m_Defense = null;			// 村の防御
	public SimpleSpriteSystemFontUV	m_UserName = null;		// 市長の名前
	public SimpleSpriteSystemFontUV	m_AllianceName = null;	// 同盟組名
	public SimpleSpriteSystemFontUV	m_AllianceParentName = null;	// #9037 派閥名
	public SystemFontRenderManager m_TextManagerObject = null;

	private SIM_FieldMapDetail.LandInfo	m_LandInfo;				// 領地情報(ユーザーIDとか同盟IDを知りたかったので)
	
	UICommon			m_UICommon;
	/// <summary>
	/// Set calls Start directly so m_UICommon exists even before Unity's own Start. This flag stops
	/// the lookup from running twice.
	/// </summary>
	private bool		m_CalledStart = false;

	void Start()
	{
		if(m_CalledStart) return;
		
		m_UICommon = GameObject.Find("MenuD").GetComponent<UICommon>();

		m_CalledStart = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnDestroy()
	{
		m_LandInfo=null;
	}

	public void Set( SIM_FieldMapDetail detail )
	{
		Start();
		
		m_LandInfo = detail.land_info;
		
		// 会戦支配されているかどうかHPの値を見て確認する
		//10_d_0045
		bool isBattleOccupied = (m_LandInfo.hp_max == 0) ? false : true;

		// 最初にいるので初期化
		m_TextManagerObject.ClearStringList();
		
		// 領主都市レベル
		SetText( m_Level, MLTable.GetString( 1288 ).Replace( "[Lv_01]", detail.lev.ToString() ) );
		// 領地の名前
		SetText( m_FieldName, detail.field_name );
		// X,Y座標
		SetText( m_Coordinate, "(" + detail.field_x.ToString() + "," + detail.field_y.ToString() + ")" );
		// Shows hp/hp_max (for example 300/500) only when hp_max is non-zero; otherwise it shows
		// ?/?.
		SetText( m_Defense, isBattleOccupied ? m_LandInfo.hp.ToString() + "/" + m_LandInfo.hp_max.ToString() : "?/?" );

		
		// Type 2, and type 3 with sub_type 0, show "-" for all three resources. Every other type
		// sums them from its tiles.
		bool is_nomal_land = true;	// 通常フィールドか(資源を表示するか判定用)

		switch(detail.type) {
		case 2:
			is_nomal_land = false;
			break;
		case 3:
			if(detail.sub_type == 0)
				is_nomal_land = false;
			break;
		}
		
		if(is_nomal_land)
		{
			// 一般フィールドの場合
			
			long wood = 0;
			long stone = 0;
			long iron = 0;
			// Only tiles whose type category is 1 count. Each one adds its level-0 a_val to wood
			// (codes 1000 and 1010), stone (1100 and 1110) or iron (1200 and 1210), and other
			// codes add nothing. For example, two 1000 tiles with a_val 50 give wood 100.
			foreach(SIM_CityTileData td in detail.tiles) {
				CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(td.tile);
				if(tile_type.category != 1) continue;
				
				CityTileDataBase.Level save_lv = AppGlobal.GetCityTileLevel(td.tile, 0);
				switch(td.tile) {
				case 1000:
				case 1010:
					wood += save_lv.a_val;
					break;
				case 1100:
				case 1110:
					stone += save_lv.a_val;
					break;
				case 1200:
				case 1210:
					iron += save_lv.a_val;
					break;
				}
				
			}
			
			SetText(m_Wood, wood.ToString());
			SetText(m_Stone, stone.ToString());
			SetText(m_Iron, iron.ToString());
		}
		else
		{
			// 拠点、開拓地は-(表示なし)
			SetText(m_Wood, "-");
			SetText(m_Stone, "-");
			SetText(m_Iron, "-");
		}
		
		// 領主の名前
		SetText( m_UserName, m_LandInfo.user_name );
		// 組名
		SetText( m_AllianceName, m_LandInfo.alliance_name );
		// #9037 組派閥名
		SetText( m_AllianceParentName, m_LandInfo.parent_name );
		
		// マネージャを描画
		m_TextManagerObject.RenderString();
	}
	
	// テキスト設定
	private void SetText( SimpleSpriteSystemFontUV sprite, string str )
	{
		// A text is drawn only if it is added between Set's ClearStringList and RenderString
		// calls.
		sprite.m_Text = str;
		m_TextManagerObject.AddText( sprite );
	}

	/// <summary>
	/// A user id of 0 means no owner, so nothing happens. Otherwise the id is stored in AppGlobal
	/// before UICommon opens the profile.
	/// </summary>
	private void PushUserNameButton()
	{
		// IDがセットされていない場合はなにもしない
		if(m_LandInfo.user_id == 0) return;
		
		AppGlobal.SetUserIDForProfile(m_LandInfo.user_id);
		m_UICommon.PushProfileButton();
	}

	private void PushAllianceButton()
	{
		// IDがセットされていない場合はなにもしない
		if(m_LandInfo.alliance_id == 0) return;

		// The alliance id is stored with the "Map" tag before UICommon opens the alliance menu.
		// The parent button below reuses that menu with parent_id.
		AppGlobal.SetAllianceID(m_LandInfo.alliance_id, "Map");
		m_UICommon.PushAllianceButton();
	}

	// #9037 派閥のメニューを開く(直接詳細)
	private void PushAllianceParentButton()
	{
		// IDがセットされていない場合はなにもしない
		if(m_LandInfo.parent_id == 0) return;

		AppGlobal.SetAllianceID(m_LandInfo.parent_id, "Map");
		m_UICommon.PushAllianceButton();
	}

}
