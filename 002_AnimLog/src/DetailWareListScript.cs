/*
 * Fills an item detail panel with the item's name, rarity, level, experience gauge, stat lines,
 * element icons, resistance lines and effect lines. The SIM_ItemList overload lays out element
 * icons left to right and resistance lines top to bottom. It does this by passing one shared
 * position through the helper calls. It then shifts the effect-text parent down by as much as the
 * resistance column grew, and SetItemEffect instantiates one prefab row per effect. The other Set
 * overloads and SetItemId fill only the name, count, description and card texture. On destroy, the
 * optional m_DlgtDestroy callback runs.
 */
using UnityEngine;

public class DetailWareListScript : MonoBehaviour
{
	/*========================================================================*/
	protected const int EFFECT_TEXT_LIST_NUM = 5;
	/// <summary>
	/// Local position of the first effect row: rows sit at this X and at this Y plus the running
	/// offset built in SetItemEffectAppendLine.
	/// </summary>
	protected const float EFFECT_TEXT_BASE_LOCAL_POS_X = -220f;
	protected const float EFFECT_TEXT_BASE_LOCAL_POS_Y = -44f;
	protected const float EFFECT_TEXT_INTERVAL_Y = -30f;

	/// <summary>
	/// Called from OnDestroy when set, so an owner can react when this panel is removed.
	/// </summary>
	public System.Action m_DlgtDestroy = null;

	/// <summary>
	/// Unique id of the item last shown through Set(SIM_ItemList); the other overloads leave it
	/// unchanged.
	/// </summary>
	public int m_uniq_id = 0;

	/*========================================================================*/
	public void Set( SIM_ItemList item_list )
	{
		m_uniq_id = item_list.uniq_id;

		m_CardItemScript.SetTexture(item_list.item_id);

		m_NameText.Text = StatusUtil.GetItemName( item_list.item_id );
		// Rarity is added to a base message id, so each rarity value reads the next consecutive
		// string; for example, rarity 3 reads id 1051.
		m_RareText.Text = MLTable.GetString((ushort)(1048 + item_list.rarity));
		m_LvText.Text = StatusUtil.MakeItemLevelString(item_list);

		//	職業
		string job_name = string.Empty;
		// Job ids 1 to 5 each select their own label; any other id, including 0, falls to the
		// default string.
		switch( item_list.job_id )
		{
		case 1: job_name = MLTable.GetString(2456);	break;
		case 2: job_name = MLTable.GetString(1935);	break;
		case 3: job_name = MLTable.GetString(1936);	break;
		case 4: job_name = MLTable.GetString(1937);	break;
		case 5: job_name = MLTable.GetString(1938);	break;
		default: job_name = MLTable.GetString(2434);	break;
		}
		m_ExpText.Text = StatusUtil.MakeItemExpString(item_list);

		// Joins a label, the job name and the equip-level string with its [VAL] placeholder
		// replaced; for example, equip_level 12 substitutes "12".
		m_EquipLvText.Text = string.Format( "{0}  {1} {2}",
			MLTable.GetString(1949),
			job_name,
			MLTable.GetString(1910).Replace( "[VAL]", item_list.equip_level.ToString() )
		);

		// 経験値を更新
		m_ExpGaugeObj.GetComponent< StatusExpGaugeScript >().SetGauge(
			item_list.next_exp,
			item_list.exp
		);

		// ステータス更新
		m_PlayerStatusHP.Text	= MLTable.GetString(1912).Replace( "[VAL]", " " + "0" );
		// SP, like HP above, always shows 0; the remaining stat lines take their values from the
		// item.
		m_PlayerStatusSP.Text	= MLTable.GetString(1913).Replace( "[VAL]", " " + "0" );
		m_PlayerStatusATC.Text	= MLTable.GetString(1914).Replace( "[VAL]", " " + item_list.atc.ToString() );
		m_PlayerStatusDF.Text	= MLTable.GetString(1915).Replace( "[VAL]", " " + item_list.df.ToString() );
		m_PlayerStatusMDF.Text	= MLTable.GetString(1916).Replace( "[VAL]", " " + item_list.mdf.ToString() );
		m_PlayerStatusSPD.Text	= MLTable.GetString(1917).Replace( "[VAL]", " " + item_list.spd.ToString() );
		m_PlayerStatusCRT.Text	= MLTable.GetString(1918).Replace( "[VAL]", " " + item_list.crt.ToString() );

		// 属性を更新
		Vector3 pos = Vector3.zero;
		// Each icon with a positive value is placed at pos, and pos.x advances by its width plus
		// 10, so shown icons pack left with no gaps; fire and wind alone put wind directly after
		// fire.
		UpdateElementIcon( m_PlayerElementFire,		item_list.fire,		ref pos );
		UpdateElementIcon( m_PlayerElementWater,	item_list.water,	ref pos );
		UpdateElementIcon( m_PlayerElementThunder,	item_list.thunder,	ref pos );
		UpdateElementIcon( m_PlayerElementWind,		item_list.wind,		ref pos );
		UpdateElementText( m_PlayerElement,		item_list.element );

		// The element text lands where the next icon would have gone, just after the last shown
		// icon; with no shown icons it stays at the origin.
		if( m_PlayerElementText != null )
		{
			m_PlayerElementText.transform.localPosition = pos;
		}

		// 異常耐性を更新
		Vector3 posA = Vector3.zero;
		// The resistance column starts at the poison text's world position, and posA keeps that
		// start so the column's height can be measured afterwards.
		if( m_PlayerAbnormalTextPoison != null )
		{
			posA = pos = m_PlayerAbnormalTextPoison.transform.position;
		}
		{
			int nNum = 0;
			// Each shown resistance moves pos down 24 and adds 1, so nNum ends as the number of
			// lines shown.
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextPoison,	1923,	item_list.tolerance_poison,			ref pos ) ? 1 : 0);
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextParalysis,	1925,	item_list.tolerance_paralysis,		ref pos ) ? 1 : 0);
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextFreeze,	1926,	item_list.tolerance_freeze,			ref pos ) ? 1 : 0);
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextSwoon,		1927,	item_list.tolerance_swoon,			ref pos ) ? 1 : 0);
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextBurn,		1929,	item_list.tolerance_burn,			ref pos ) ? 1 : 0);
			nNum += (UpdateAbnormalText( m_PlayerAbnormalTextCurse,		1931,	item_list.tolerance_curse,			ref pos ) ? 1 : 0);
			// With no resistance shown, the "none" text takes the first slot and also uses one
			// 24-unit step, so the effect block below still drops by one line.
			if( nNum == 0 )
			{
				m_PlayerAbnormalTextNone.transform.position = pos;
				m_PlayerAbnormalTextNone.Text = "　" + MLTable.GetString( 3006 );
				pos.y -= 24;
			}
			else
			{
				// The "none" text is moved to z 1000 at the current position rather than laid out
				// in the column.
				m_PlayerAbnormalTextNone.transform.position = new Vector3( pos.x, pos.y, 1000f );
			}
		}

		Vector3 parentPos = m_PlayerAbnormalTextParent.transform.position;
		// pos.y - posA.y is zero or negative; for example, three resistance lines give -72,
		// placing the effect parent 72 below the resistance parent.
		m_EffectTextParent.transform.position = new Vector3( parentPos.x, parentPos.y + ( pos.y - posA.y ), parentPos.z );

		// アイテムエフェクト
		SetItemEffect( item_list );
	}

	/// <summary>
	/// アイコンを更新＆位置更新
	/// </summary>
	/// <param name="sp">対象アイコン</param>
	/// <param name="iVal">値</param>
	/// <param name="pos">座標</param>
	/// <returns>なし</returns>
	private void UpdateElementIcon( PackedSprite sp, int iVal, ref Vector3 pos )
	{
		if( sp != null )
		{
			// A zero or negative value leaves pos untouched, so the next shown icon takes this
			// slot.
			if( iVal > 0 )
			{
				sp.transform.localPosition = new Vector3( pos.x, pos.y, 0f );
				pos.x += sp.width + 10f;
			}
			else
			{
				sp.transform.localPosition = new Vector3( pos.x, pos.y, 1000f );
			}
		}
	}
	/// <summary>
	/// テキストを更新
	/// </summary>
	/// <param name="sp">対象テキスト</param>
	/// <param name="iElement">値</param>
	/// <returns>なし</returns>
	private void UpdateElementText( SpriteText sp, int iElement )
	{
		if( sp != null )
		{
			if( iElement > 0 )
			{
				sp.Text = iElement.ToString();
			}
			else
			{
				// Zero or below shows message 3006, the same text used when no resistance or
				// effect is present.
				sp.Text = MLTable.GetString(3006);
			}
		}
	}
	/// <summary>
	/// 異常テキストを更新
	/// </summary>
	/// <param name="sp">対象テキスト</param>
	/// <param name="mesNo">メッセージ番号</param>
	/// <param name="iVal">値</param>
	/// <param name="pos">座標VEctor3</param>
	/// <returns>表示したかどうか</returns>
	private bool UpdateAbnormalText( SpriteText sp, ushort mesNo, int iVal, ref Vector3 pos )
	{
		bool bRes = false;
		if( sp != null )
		{
			// Unlike the icons, this helper uses world position. A positive value places the text
			// at pos, lowers pos by 24 and returns true; otherwise pos is unchanged and the result
			// is false.
			if( iVal > 0 )
			{
				sp.transform.position = pos;
				pos.y -= 24;

				// Label, a space and the value; for example, tolerance 15 appends " 15".
				sp.Text = MLTable.GetString( mesNo ) + " " + iVal.ToString();

				bRes = true;
			}
			else
			{
				sp.transform.position = new Vector3( pos.x, pos.y, 1000f );
			}
		}
		return bRes;
	}
	/// <summary>
	/// Fills the name, description and card texture and blanks both count texts; stat, element and
	/// effect parts keep whatever they showed before.
	/// </summary>
	public void SetItemId( int item_id )
	{
		m_NameText.Text = StatusUtil.GetItemName( item_id );
		m_CountMessageText.Text = string.Empty;
		m_CountText.Text = string.Empty;
		m_ExplainText.Text = StatusUtil.GetItemDescription( item_id );
		m_CardItemScript.SetTexture(item_id);
	}

	/// <summary>
	/// Shows a caller-supplied name and count under the count label, looking up only the
	/// description and texture from item_id.
	/// </summary>
	public void Set( string name, string count, int item_id )
	{
		m_NameText.Text = name;
		m_CountMessageText.text = MLTable.GetString(1947);
		m_CountText.Text = count;
		m_ExplainText.Text = StatusUtil.GetItemDescription( item_id );
		m_CardItemScript.SetTexture(item_id);
	}

	/// <summary>
	/// Sets the name and count, prefixing the count with message 1948; consume_num 3 yields that
	/// string followed by "3". The description and texture are not touched.
	/// </summary>
	public void Set( SIM_ConsumeItemList item_list )
	{
		m_NameText.Text = StatusUtil.GetItemName( item_list.consume_id );
		m_CountMessageText.text = MLTable.GetString(1947);
		m_CountText.Text = MLTable.GetString(1948) + item_list.consume_num;
	}
	/*========================================================================*/
	/// <summary>
	/// アイテムエフェクトをセット
	/// </summary>
	/// <param>アイテム情報</param>
	public void SetItemEffect( SIM_ItemList item_list )
	{
		// Counts the rows written so the "no effect" fallback can be chosen.
		int nCnt = 0;
		// Ids and counts are paired by index, slot 1 through 5.
		int[] pID = new int[]{
			item_list.p1_id_str,
			item_list.p2_id_str,
			item_list.p3_id_str,
			item_list.p4_id_str,
			item_list.p5_id_str,
		};
		int[] pNum = new int[]{
			item_list.p1_num,
			item_list.p2_num,
			item_list.p3_num,
			item_list.p4_num,
			item_list.p5_num,
		};

		// Running vertical offset; starting at -15 puts the first row at base Y -44 - 15 = -59.
		float fHeight = -15f;
		for( int i = 0; i < EFFECT_TEXT_LIST_NUM; i++ )
		{
			int nID = pID[i];
			int nVal = pNum[i];
			// Slots with an id of 0 or below are skipped, so an empty middle slot leaves no blank
			// row.
			if( nID <= 0 )
			{
				continue;
			}

			// fDescription : ｛数値｝ に nVal を埋め込んで完成
			string strBase = StatusUtil.GetEffectDescription( nID );
			string strDescription = strBase.Replace( "｛数値｝", nVal.ToString() );

			SetItemEffectAppendLine( strDescription, ref fHeight );

			nCnt ++;
		}

		// エフェクトがなかった場合、"効果なし"を表示
		if( nCnt == 0 )
		{
			string strDescription = "  " + MLTable.GetString( 3006 );
			SetItemEffectAppendLine( strDescription, ref fHeight );
		}
	}
	/// <summary>
	/// Adds one effect row under m_EffectTextParent at base X and base Y plus fHeight, keeping the
	/// prefab's z. It then lowers fHeight by the rendered height plus a gap of 15. For example,
	/// LineSpan 20 over 2 lines takes fHeight from -15 to -15 - 40 - 15 = -70, so multi-line text
	/// pushes later rows down.
	/// </summary>
	private void SetItemEffectAppendLine( string mes, ref float fHeight )
	{
		// 枠を追加
		GameObject obj = ( GameObject )Object.Instantiate( m_EffectTextPrefab );
		if( obj == null )
		{
			return;
		}

		obj.transform.parent = m_EffectTextParent.transform;
		obj.transform.localPosition = new Vector3( EFFECT_TEXT_BASE_LOCAL_POS_X, EFFECT_TEXT_BASE_LOCAL_POS_Y + fHeight, obj.transform.localPosition.z );

		// 文字列プレハブ
		SpriteText sprite = obj.GetComponent< SpriteText >();
		// Without a SpriteText the row stays instantiated, but it returns before fHeight advances
		// and before the row is added to the container.
		if( sprite == null )
		{
			return;
		}

		sprite.Text = mes;

		float fCurSpriteHeight = sprite.LineSpan * sprite.GetDisplayLineCount();
		fHeight -= fCurSpriteHeight;
		fHeight += -15f;

		// Registers the row with the UIListItemContainer on this same GameObject, which must carry
		// that component.
		GetComponent< UIListItemContainer >().AddChild( obj );
	}
	/*========================================================================*/
	void OnDestroy()
	{
		if( m_DlgtDestroy != null )
		{
			m_DlgtDestroy();
		}
	}
	/*========================================================================*/
	public SpriteText m_NameText = null;
	public SpriteText m_RareText = null;
	public SpriteText m_LvText = null;
	public SpriteText m_CountMessageText = null;
	public SpriteText m_CountText = null;
	public SpriteText m_EquipLvText = null;
	public SpriteText m_ExpText = null;
	public SpriteText m_ExplainText = null;
	public GameObject m_ExpGaugeObj = null;
	public SpriteText m_PlayerStatusHP;
	public SpriteText m_PlayerStatusSP;
	public SpriteText m_PlayerStatusATC;
	public SpriteText m_PlayerStatusDF;
	public SpriteText m_PlayerStatusMDF;
	public SpriteText m_PlayerStatusSPD;
	public SpriteText m_PlayerStatusCRT;
	public PackedSprite m_PlayerElementFire;
	public PackedSprite m_PlayerElementWater;
	public PackedSprite m_PlayerElementThunder;
	public PackedSprite m_PlayerElementWind;
	public GameObject m_PlayerElementText;
	public SpriteText m_PlayerElement;
	public GameObject m_PlayerAbnormalTextParent;
	public SpriteText m_PlayerAbnormalTextPoison;
	public SpriteText m_PlayerAbnormalTextParalysis;
	public SpriteText m_PlayerAbnormalTextFreeze;
	public SpriteText m_PlayerAbnormalTextSwoon;
	public SpriteText m_PlayerAbnormalTextBurn;
	public SpriteText m_PlayerAbnormalTextCurse;
	public SpriteText m_PlayerAbnormalTextNone;
	public CardItemScript m_CardItemScript;
	public GameObject m_EffectTextPrefab = null;
	public GameObject m_EffectTextParent = null;
}
