/*
 * Fills the parameter panel of a monster card from the monster's master data and its
 * owned-instance data: the name through the font server, then cost, rarity, level, experience,
 * head count, race, auction mark and edition badge.
 */
using UnityEngine;

public class MonsterCardWindowCardParamScript : MonoBehaviour
{
	public GameObject m_NameGameObject;
	public SpriteText m_CostText;
	public SpriteText m_RarityText;
	public SpriteText m_LevelText;
	public SpriteText m_ExpText;
	public SpriteText m_ExpNextText;
	public SpriteText m_HeadCountText;
	public PackedSprite m_RaceSprite;
	public PackedSprite m_AuctionSprite;
	public PackedSprite m_EditionSprite;

	public void Initialize(SIM_Monster monster, MonsterCardSystemFontServerScript systemFontServer)
	{
		MonsterDataBase.Monster monsterMonster = AppGlobal.GetMonster(monster.m_id);
		int cost = monsterMonster.cost;
		// Rarities 0 to 3 map to localized strings; any other value keeps 0, which shows as empty
		// text.
		ushort rarityStringIndex = 0; // empty
		switch (monsterMonster.rarity)
		{
		case 0:
			rarityStringIndex = 1290;
			break;
		case 1:
			rarityStringIndex = 1291;
			break;
		case 2:
			rarityStringIndex = 1292;
			break;
		case 3:
			rarityStringIndex = 1293;
			break;
		}
		int race = monsterMonster.race;
		// Without instance data the panel shows level 1, 0 experience, 4 to the next level and
		// head count 100.
		int level = 1;
		int exp = 0;
		int exp_next = 4;
		int headCount = 100;
		if (monster.uniqData != null)
		{
			level = monster.uniqData.level;
			exp = monster.uniqData.exp;
			exp_next = monster.uniqData.exp_next;
			headCount = monster.uniqData.hc;
		}
		int size = monsterMonster.size;
		bool auction = monsterMonster.is_auction == 0;

		int edition = 0;
		if (monster.edition != null)
		{
			edition = monster.edition.type;
		}

		string strExpParam = MLTable.GetString(3471);

		// The monster's size picks the font server layout, so it must be 0 or 1.
		systemFontServer.GetMonsterNameObject(m_NameGameObject, size);
		m_CostText.Text = MLTable.GetString(3302) + " " + cost;
		m_RarityText.Text = rarityStringIndex != 0 ? MLTable.GetString(rarityStringIndex) : string.Empty;
		m_LevelText.Text = MLTable.GetString(3409) + level;
		m_ExpText.Text = strExpParam.Replace("[VALUE_01]", exp.ToString());
		m_ExpNextText.Text = strExpParam.Replace("[VALUE_01]", exp_next.ToString());
		m_HeadCountText.Text = headCount.ToString();
		SpriteUtility.SetPattern(m_RaceSprite, race);
		// The auction mark is white when is_auction is 0 and fully transparent otherwise.
		this.m_AuctionSprite.SetColor(auction ? Color.white : Color.clear);
		// Edition types 1 to 3 select badge patterns 0 to 2; any other type hides the badge.
		switch (edition)
		{
		default:
			m_EditionSprite.gameObject.SetActive(false);
			break;
		case 1:
			SpriteUtility.SetPattern(m_EditionSprite, 0);
			break;
		case 2:
			SpriteUtility.SetPattern(m_EditionSprite, 1);
			break;
		case 3:
			SpriteUtility.SetPattern(m_EditionSprite, 2);
			break;
		}
	}
}
