using UnityEngine;
using System.Text;

/// <summary>
/// Sets up the face of a monster card prefab for one monster. Display chooses what the status
/// text under the picture shows; the shop shows no status and leaves the text to the caller.
/// </summary>
[AddComponentMenu("")]
public class CardMonsterInitializeScript : MonoBehaviour
{
	/// <summary>
	/// What the status text shows.
	/// </summary>
	public enum Display
	{
		HeadCount,		// 兵数
		Skills,			// スキルレベル
		Awake,			// 覚醒レベル
		Shop,			// ショップ (表示しない)
	}

	public SpriteText m_StatusSpriteText;		// ステータス表示

	private SIM_Monster m_Monster = null;
	private int m_Size = GameDef.MONSTER_SIZE_S;

	/// <summary>
	/// The size comes from the monster master. A monster that is not owned (no uniqData) shows an
	/// empty status.
	/// </summary>
	public void Initialize(SIM_Monster monster, Display display)
	{
		m_Monster = monster;
		m_Size = AppGlobal.GetMonster(monster.m_id).size;

		if (m_StatusSpriteText == null || display == Display.Shop)
		{
			return;
		}
		m_StatusSpriteText.Text = StatusText(display);
	}

	/// <summary>
	/// Small card (size S): the card stands on one position.
	/// </summary>
	public bool IsSizeS()
	{
		return m_Size == GameDef.MONSTER_SIZE_S;
	}

	private string StatusText(Display display)
	{
		SIM_UniqData uniq = m_Monster.uniqData;
		switch (display)
		{
		case Display.HeadCount:
			return (uniq != null) ? uniq.hc.ToString() : string.Empty;

		case Display.Awake:
			return (uniq != null) ? uniq.awake_level.ToString() : string.Empty;

		case Display.Skills:
			// Each learnt skill's level, in slot order; empty slots (id 0) are skipped.
			StringBuilder sb = new StringBuilder();
			if (m_Monster.skills != null)
			{
				for (int i = 0; i < m_Monster.skills.Length; i++)
				{
					SIM_Monster.Skill skill = m_Monster.skills[i];
					if (skill == null || skill.id == 0) continue;
					if (sb.Length > 0) sb.Append(' ');
					sb.Append(MLTable.GetString(3409)).Append(skill.lv);
				}
			}
			return sb.ToString();

		default:
			return string.Empty;
		}
	}
}
