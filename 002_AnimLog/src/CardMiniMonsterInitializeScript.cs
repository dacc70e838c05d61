using UnityEngine;

/// <summary>
/// Sets up a mini monster card (an icon) for one monster: its level when the monster is owned.
/// </summary>
[AddComponentMenu("")]
public class CardMiniMonsterInitializeScript : MonoBehaviour
{
	public SpriteText m_LevelSpriteText;		// レベル表示

	private SIM_Monster m_Monster = null;

	public void Initialize(SIM_Monster monster)
	{
		m_Monster = monster;

		if (m_LevelSpriteText == null)
		{
			return;
		}
		m_LevelSpriteText.Text = (m_Monster.uniqData != null) ? MLTable.GetString(3409) + m_Monster.uniqData.level : string.Empty;
	}
}
