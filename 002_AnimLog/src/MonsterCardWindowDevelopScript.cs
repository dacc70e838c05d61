/*
 * Opens one monster card window on the first frame. The window gets a blank monster with three
 * default skills and no close callback, and the flag then stops every later frame from opening
 * another.
 */
using UnityEngine;

public class MonsterCardWindowDevelopScript : MonoBehaviour
{
	public GameObject m_OpenWindowPrefab;
	
	private bool m_Iinit = true;

	private void Update()
	{
		if (m_Iinit) {
			GameObject event_window = Instantiate(m_OpenWindowPrefab) as GameObject;
			MonsterCardWindowScript monster_card_window = event_window.GetComponent<MonsterCardWindowScript>();
			SIM_Monster monster = new SIM_Monster();
			monster.skills = new SIM_Monster.Skill[3];

			for (int i = 0; i < monster.skills.Length; ++i) {
				monster.skills[i] = new SIM_Monster.Skill();
			}

			monster_card_window.OpenWindow(monster, null);
			
			m_Iinit = false;
		}
	}
}
