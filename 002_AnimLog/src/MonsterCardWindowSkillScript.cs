/*
 * Shows one skill row: a two-digit index, level text, a name object from the font server, and an
 * experience gauge. Tapping detail opens a skill content dialog, and m_Lock allows only one dialog
 * at a time until its close or delete callback clears the lock. Start records a collider depth 0.5
 * below the starting z, and Update puts it back every frame.
 */
using UnityEngine;

public class MonsterCardWindowSkillScript : MonoBehaviour
{
	public UIButton m_DetailButton;

	public GameObject m_NameGameObject;
	public SpriteText m_IndexText;
	public SpriteText m_SkillLevelText;
	public MonsterCardWindowGaugeScript m_Gauge;

	private SIM_Monster m_Monster;
	private MonsterCardSystemFontServerScript m_SystemFontServer;
	private int m_SkillIndex;
	private System.Action<long,int> m_SkillDeleteAction;

	private BoxCollider m_DetailCollider;
	private float m_DetailColliderDepth;
	
	private bool m_Lock;
	
	private void Start()
	{
		m_DetailButton.Start();
		m_DetailCollider = m_DetailButton.GetComponent<BoxCollider>();
		m_DetailColliderDepth = m_DetailCollider.center.z - 0.5f;
	}
	
	private void Update()
	{
		m_DetailCollider.center = new Vector3(m_DetailCollider.center.x, m_DetailCollider.center.y, m_DetailColliderDepth);
	}

	public void Initialize(int index, SIM_Monster monster, int skillIndex, int skillLevelMax, MonsterCardSystemFontServerScript systemFontServer, System.Action<long,int>skillDeleteAction)
	{
		m_Monster = monster;
		m_SystemFontServer = systemFontServer;
		m_SkillIndex = skillIndex;
		m_SkillDeleteAction = skillDeleteAction;
		
		// The format "00" turns 1 into "01".
		m_IndexText.Text = index.ToString("00");
		SIM_Monster.Skill skill = m_Monster.skills[skillIndex];
		m_SkillLevelText.Text = MLTable.GetString(3409) + skill.lv + "/" + skillLevelMax;
		m_SystemFontServer.GetSkillNameObject(m_NameGameObject, 1, skillIndex);
		
		UIListItemContainer window_container = GetComponent<UIListItemContainer>();
		window_container.AddChild(m_NameGameObject);
		
		// The gauge shows exp earned within the level. With a total of 400 and 100 to next, it
		// fills 300 of 400, which is 0.75.
		m_Gauge.SetValue(skill.exp_total - skill.exp_next, skill.exp_total);
	}
	
	private void TapDetail()
	{
		if (m_Lock) {
			return;
		}
		
		m_Lock = true;
		
		Object resource = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowPrefab");
		GameObject dialog = Instantiate(resource) as GameObject;
		SceneManager.AppendSceneRoot(dialog);
		// The dialog is placed at the scene origin, 11 z units below this row's z.
		dialog.transform.position = new Vector3(0.0f, 0.0f, transform.position.z - 11.0f);
		
		MonsterCardSkillContentWindowScript window = dialog.GetComponent<MonsterCardSkillContentWindowScript>();
		
		System.Action<long,int> deleteAction = null;
		// The delete wrapper exists only when this row was given an action. Both wrappers clear
		// the lock so detail can be tapped again.
		if (m_SkillDeleteAction != null) {
			deleteAction= (monsterUniquId, skillId) =>
				{
					m_SkillDeleteAction(monsterUniquId, skillId);
					m_Lock = false;
				};
		}
		
		System.Action closeAction = () =>
			{
				m_Lock = false;
			};
		window.OpenWindow(m_Monster, m_SkillIndex, m_SystemFontServer, deleteAction, closeAction);
	}
}
