using UnityEngine;

/// <summary>
/// The box draw window: what is left in the box (each card with its remaining and first count),
/// the player's CP and the box's draw buttons. A tap on a draw button or on Refresh sets Result;
/// the owner reads it, handles the choice and sets it back to NONE. Closing the window is done by
/// the PoleGenericWindowScript at its root.
/// </summary>
[AddComponentMenu("")]
public class ShopPackBoxGachaWindowScript : MonoBehaviour
{
	public enum SELECT
	{
		NONE,
		BUTTON_1,
		BUTTON_2,
		BUTTON_3,
		REFRESH,
	}

	public SimpleSpriteSystemFont		m_TextPackName;
	public SpriteText					m_TextRemain;		// 残り枚数/最初の枚数
	public SpriteText					m_TextCards;		// 所持モンスター数/上限
	public SpriteText					m_TextCP;
	public ShopBuyPackButtonScript[]	m_Buttons;			// ボタン1～3
	public UIButton						m_ButtonRefresh;
	public UIScrollList					m_MonsterList;
	// One list row: a ShopPackLineupCardScript and a SpriteText for the counts.
	public GameObject					m_PrefabMonsterItem;
	// The colour of the counts of cards drawn since the list shown before.
	public Color						m_ChangedColor = Color.yellow;

	protected SELECT	m_Result = SELECT.NONE;
	public SELECT		Result
	{
		get { return m_Result; }
		set { m_Result = value; }
	}

	protected Shop.ResourceHolder	m_Resource = new Shop.ResourceHolder();
	protected ShopPackData			m_Pack;

	/// <summary>
	/// Shows the box. before is the list shown the round before (null on the first round or after
	/// a refill or refresh); the cards whose remaining count went down since then are marked.
	/// </summary>
	public void SetInitData(SIM_ShopPackGachaBoxList data, SIM_ShopPackGachaBoxList before)
	{
		m_Result = SELECT.NONE;
		if (data == null)
		{
			return;
		}

		if (data.resource != null)
		{
			m_Resource.Resource = data.resource;
		}

		if (m_TextRemain != null)
		{
			m_TextRemain.Text = string.Format("{0}/{1}", data.all_remain, data.all_first_num);
		}
		if (m_TextCards != null)
		{
			m_TextCards.Text = string.Format("{0}/{1}", data.monster_now, data.monster_max);
		}
		SetCP(m_Resource.Resource.cp);

		// A box list carries its single pack at index 0.
		m_Pack = null;
		if (data.packs != null && data.packs.Length > 0)
		{
			m_Pack = new ShopPackData();
			m_Pack.Init(data.packs[0], m_Resource, data.actplay_level);
			if (m_TextPackName != null)
			{
				m_TextPackName.m_Text = m_Pack.Name;
				m_TextPackName.SetText();
			}
		}
		SetButtons();

		if (m_ButtonRefresh != null)
		{
			m_ButtonRefresh.controlIsEnabled = (data.can_reset != 0);
		}

		SetMonsters(data, before);
	}

	public void SetCP(int cp)
	{
		// The draw buttons follow the holder, so a CP bought meanwhile enables them.
		if (m_Resource.Resource.cp != cp)
		{
			m_Resource.SetCP(cp);
		}
		if (m_TextCP != null)
		{
			m_TextCP.Text = cp.ToString();
		}
	}

	private void SetButtons()
	{
		if (m_Buttons == null)
		{
			return;
		}
		for (int i = 0; i < m_Buttons.Length; i++)
		{
			if (m_Buttons[i] == null)
			{
				continue;
			}
			// A slot without an option has no button.
			bool use = (m_Pack != null && m_Pack.GetType(i) != CPUtil.TICKET_TYPE.NONE);
			m_Buttons[i].gameObject.SetActive(use);
			if (use)
			{
				m_Buttons[i].SetButtonInfo(m_Pack, i);
			}
		}
	}

	private void SetMonsters(SIM_ShopPackGachaBoxList data, SIM_ShopPackGachaBoxList before)
	{
		if (m_MonsterList == null)
		{
			return;
		}
		m_MonsterList.ClearList(true);
		if (m_PrefabMonsterItem == null || data.monsters == null)
		{
			return;
		}

		for (int i = 0; i < data.monsters.Length; i++)
		{
			SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster monster = data.monsters[i];
			GameObject item = Instantiate(m_PrefabMonsterItem) as GameObject;
			if (item == null)
			{
				return;
			}
			item.SetActive(true);

			ShopPackLineupCardScript card = item.GetComponentInChildren<ShopPackLineupCardScript>();
			if (card != null)
			{
				card.Init(monster.monster, null, false);
			}
			SpriteText count = item.GetComponentInChildren<SpriteText>();
			if (count != null)
			{
				count.Text = string.Format("{0}/{1}", monster.remain, monster.first_num);
				if (Drawn(monster, i, before))
				{
					count.SetColor(m_ChangedColor);
				}
			}
			m_MonsterList.AddItem(item);
		}
	}

	// True when the card's remaining count is lower than in the list shown before (the same row).
	private bool Drawn(SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster monster, int index, SIM_ShopPackGachaBoxList before)
	{
		if (before == null || before.monsters == null || index >= before.monsters.Length)
		{
			return false;
		}
		return monster.remain < before.monsters[index].remain;
	}

	private void Select(SELECT select)
	{
		// A choice not yet handled by the owner is kept.
		if (m_Result != SELECT.NONE)
		{
			return;
		}
		m_Result = select;
	}

	private void TapButton1()
	{
		Select(SELECT.BUTTON_1);
	}

	private void TapButton2()
	{
		Select(SELECT.BUTTON_2);
	}

	private void TapButton3()
	{
		Select(SELECT.BUTTON_3);
	}

	private void TapRefresh()
	{
		Select(SELECT.REFRESH);
	}
}
