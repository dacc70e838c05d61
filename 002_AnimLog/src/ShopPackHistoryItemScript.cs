//
//  ShopPackHistoryItemScript.cs
//

using UnityEngine;

[AddComponentMenu("")]
public class ShopPackHistoryItemScript : MonoBehaviour
{
	public SpriteText m_RarityText;
	public SystemText_Active2Script m_CardName;
	public SystemText_Active2Script m_PackName;
	public SpriteText m_TimeStamp;
	public PackedSprite m_SpeciesSprite;
	
	public int m_PackID;

	/// <summary>
	/// Set by SetInitData and read in Start. If SetInitData is not called before Start, the labels
	/// keep their prefab text.
	/// </summary>
	protected SIM_ShopPackHistory.HistoryMonster m_Monster;

	/// <summary>
	/// ガチャごとのレアリティ文字列が取得
	/// </summary>
	private string RarityText(int rarity)
	{
		// Rarity 0 and any value outside 1–4 share the same string.
		switch (rarity)
		{
		case 0:
		default:
			return MLTable.GetString(1290);
		case 1:
			return MLTable.GetString(1291);
		case 2:
			return MLTable.GetString(1292);
		case 3:
			return MLTable.GetString(1293);
		case 4:
			return MLTable.GetString(1294);
		}
	}
	
	/// <summary>
	/// 形態アイコンのフレーム番号を取得
	/// </summary>
	private int SpeciesIndex(int race)
	{
		// The race value is used directly as the animation frame index.
		return race;
	}
	
	public void SetInitData(SIM_ShopPackHistory.HistoryMonster mns)
	{
		m_Monster = mns;
		m_PackID = mns.pack_id;
	}

	private void Start()
	{
		if (m_Monster == null)
		{
			return;
		}
		
		m_PackName.Text = m_Monster.pack_name;
		m_TimeStamp.Text = BundleInfo.GetSystemDateTime0(m_Monster.timestamp, BundleInfo.DateStyle.MEDIUM);

		MonsterDataBase.Monster mons = AppGlobal.GetMonster(m_Monster.monster.m_id);
		// Awake level and edition fall back to 0 when the monster lacks that data.
		int wake = (m_Monster.monster.uniqData != null) ? m_Monster.monster.uniqData.awake_level : 0;
		int edition = (m_Monster.monster.edition != null) ? m_Monster.monster.edition.type : 0;

		m_RarityText.Text = RarityText(mons.rarity);
		m_CardName.Text = AppGlobal.GetMonsterAwakeName (mons.name, wake, edition);
		
		// Playing frame SpeciesIndex and pausing at once shows that frame as a static icon.
		m_SpeciesSprite.PlayAnim(0, SpeciesIndex(mons.race));
		m_SpeciesSprite.PauseAnim();
	}


}
