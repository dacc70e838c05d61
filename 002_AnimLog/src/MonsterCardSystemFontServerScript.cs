/*
 * Keeps one shared system-font texture for a monster's name and up to five skill names, so card
 * widgets can show them without text textures of their own. Awake reserves every rect and queues
 * its content once. Setup fills the texts for one monster and writes them all in one pass, and the
 * Get methods then point a GameObject's sprite at a reserved rect.
 */
using UnityEngine;
using System;

public class MonsterCardSystemFontServerScript : MonoBehaviour
{
	public GameObject m_SharedSystemFont3Prefab;
	public TextWriterScript m_TextWriter;
	
	private SharedSystemFont3Script m_SharedSystemFont;
	
	private Rect[] m_MonsterNameRectArray = new Rect[2];
	private TextWriterScript.Content[] m_MonsterNameContentArray = new TextWriterScript.Content[2];
	
	/// <summary>
	/// Indexed [layout, skill slot]; five slots per layout cap how many skills a monster can show.
	/// </summary>
	private Rect[,] m_SkillNameRectArray = new Rect[2, 5]; // [layout, skill]
	private TextWriterScript.Content[,] m_SkillNameContentArray = new TextWriterScript.Content[2, 5];
	
	private static readonly float[] r_FontSizeArray = {
		40.0f, 32.0f
	};
	private static readonly FontRenderTexture.EAlign[] r_FontAlignArray = {
		FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE
	};
	
	private SharedSystemFont3Script createSharedSystemFont(int textAreaSizeX, int textAreaSizeY)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_SharedSystemFont3Prefab) as GameObject;
		
		SharedSystemFont3Script sharedSystemFont = gameObject.GetComponent<SharedSystemFont3Script>();
		sharedSystemFont.Create(textAreaSizeX, textAreaSizeY);
		gameObject.transform.parent = this.transform;
		gameObject.transform.position = this.transform.position;
		
		return sharedSystemFont;
	}
	
	/// <summary>
	/// One texture holds both layouts' texts: the monster's name and the five skill names of
	/// each, a rect and a queued content apiece, that Setup fills and writes.
	/// </summary>
	private void Awake()
	{
		m_SharedSystemFont = createSharedSystemFont(512, 512);
		for (int i = 0; i < 2; i++)
		{
			MonsterCardCreateSystemFontObject.PrepareTextWriter(out m_MonsterNameRectArray[i], out m_MonsterNameContentArray[i], 320.0f, 48.0f, string.Empty, r_FontSizeArray[i], r_FontAlignArray[i], m_SharedSystemFont, m_TextWriter);
			for (int j = 0; j < 5; j++)
			{
				// Skill names use the layout 1 size and alignment in both layouts, so the two
				// layouts differ only in the name: 40-point centred for layout 0, 32-point
				// left-aligned for layout 1.
				MonsterCardCreateSystemFontObject.PrepareTextWriter(out m_SkillNameRectArray[i, j], out m_SkillNameContentArray[i, j], 256.0f, 40.0f, string.Empty, r_FontSizeArray[1], r_FontAlignArray[1], m_SharedSystemFont, m_TextWriter);
			}
		}
	}

	public void Setup(SIM_Monster monster, bool bShowLevel = false)
	{
		for (int i = 0; i < 2; i++)
		{
			// monster name
			MonsterDataBase.Monster monsterMonster = AppGlobal.GetMonster(monster.m_id);
			int awake = monster.uniqData == null ? 0 : monster.uniqData.awake_level;
			m_MonsterNameContentArray[i].text = AppGlobal.GetMonsterAwakeName(monsterMonster.name, awake, (monster.edition == null ? 0 : monster.edition.type));
			
			// skill names
			for (int j = 0; j < monster.skills.Length; j++)
			{
				SIM_Monster.Skill skill = monster.skills[j];
				if (skill.id != 0)
				{
					MonsterSkillDataBase.Skill monsterSkill = AppGlobal.GetMonsterSkill(skill.id);
					
					string skillName = monsterSkill.name;
					// The level suffix fills the [Lv_01] placeholder of a localized template.
					if(bShowLevel)
						skillName += " " + MLTable.GetString(1288).Replace("[Lv_01]", skill.lv.ToString());
					
					m_SkillNameContentArray[i, j].text = skillName;
				}
			}
		}
		// One write renders all queued contents once every text is set.
		m_TextWriter.WriteText(false);
	}

	/// <summary>
	/// size selects the layout, 0 or 1.
	/// </summary>
	public void GetMonsterNameObject(GameObject gameObject, int size)
	{
		MonsterCardCreateSystemFontObject.SetupGameObject(gameObject, m_MonsterNameRectArray[size], m_MonsterNameContentArray[size], m_SharedSystemFont);
	}

	public void GetSkillNameObject(GameObject gameObject, int layout, int skillIndex)
	{
		MonsterCardCreateSystemFontObject.SetupGameObject(gameObject, m_SkillNameRectArray[layout, skillIndex], m_SkillNameContentArray[layout, skillIndex], m_SharedSystemFont);
	}
}
