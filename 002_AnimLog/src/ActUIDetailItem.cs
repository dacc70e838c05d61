using UnityEngine;

/// <summary>
/// Detail panel of an action-game item, shown in the strengthening screen's detail list. The first
/// UpdateView fills what every item has (picture, name, and the description when asked); the
/// SIM_ItemList one fills an equipment's rarity, level, experience, status and effects.
/// </summary>
public class ActUIDetailItem : MonoBehaviour
{
	public CardItemScript m_CardItemScript;
	public SpriteText m_NameText;
	public SpriteText m_ExplainText;
	public SpriteText m_RareText;
	public SpriteText m_LvText;
	public SpriteText m_EquipLvText;
	public SpriteText m_ExpText;
	public StatusExpGaugeScript m_ExpGauge;
	public SpriteText m_StatusATC;
	public SpriteText m_StatusDF;
	public SpriteText m_StatusMDF;
	public SpriteText m_StatusSPD;
	public SpriteText m_StatusCRT;
	public SpriteText m_EffectText;

	/*========================================================================*/
	/// <summary>
	/// 表示更新: 絵と名称、bExplain なら説明文 (でなければ空)
	/// </summary>
	public void UpdateView( int item_id, string name, bool bExplain )
	{
		m_CardItemScript.SetTexture( item_id );
		m_NameText.Text = name;
		m_ExplainText.Text = bExplain ? StatusUtil.GetItemDescription( item_id ) : string.Empty;
	}

	/// <summary>
	/// 装備の表示更新
	/// </summary>
	public void UpdateView( SIM_ItemList item_list )
	{
		// Rarity text ids are consecutive from 1048, as in DetailWareListScript.
		m_RareText.Text = MLTable.GetString( (ushort)( 1048 + item_list.rarity ) );
		m_LvText.Text = StatusUtil.MakeItemLevelString( item_list );
		m_EquipLvText.Text = StatusUtil.MakeItemEquipLevelString( item_list, true );
		m_ExpText.Text = StatusUtil.MakeItemExpString( item_list );
		m_ExpGauge.SetGauge( item_list.next_exp, item_list.exp );

		// ステータス
		m_StatusATC.Text	= MLTable.GetString(1914).Replace( "[VAL]", " " + item_list.atc.ToString() );
		m_StatusDF.Text		= MLTable.GetString(1915).Replace( "[VAL]", " " + item_list.df.ToString() );
		m_StatusMDF.Text	= MLTable.GetString(1916).Replace( "[VAL]", " " + item_list.mdf.ToString() );
		m_StatusSPD.Text	= MLTable.GetString(1917).Replace( "[VAL]", " " + item_list.spd.ToString() );
		m_StatusCRT.Text	= MLTable.GetString(1918).Replace( "[VAL]", " " + item_list.crt.ToString() );

		// アイテムエフェクト: one line each, "効果なし" when there is none
		int[] pID = new int[]{ item_list.p1_id_str, item_list.p2_id_str, item_list.p3_id_str, item_list.p4_id_str, item_list.p5_id_str };
		int[] pNum = new int[]{ item_list.p1_num, item_list.p2_num, item_list.p3_num, item_list.p4_num, item_list.p5_num };
		string strEffect = string.Empty;
		for( int i = 0; i < pID.Length; i++ )
		{
			if( pID[i] <= 0 )
			{
				continue;
			}
			if( strEffect.Length > 0 )
			{
				strEffect += "\n";
			}
			strEffect += StatusUtil.GetEffectDescription( pID[i] ).Replace( "｛数値｝", pNum[i].ToString() );
		}
		if( strEffect.Length == 0 )
		{
			strEffect = MLTable.GetString( 3006 );
		}
		m_EffectText.Text = strEffect;
	}
}
