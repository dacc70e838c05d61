/*
 * Builds a detail window for one of a monster's skills: a generic frame with a close button, the
 * skill name and level, the description as a scrolling list item, an optional delete button, and
 * an arrow slider when the list overflows. The two public OpenWindow overloads differ only in
 * where the name comes from, and both then use the private one. The window holds a back-button
 * slot from opening until CloseWindow, which runs the close action and destroys the window.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class MonsterCardSkillContentWindowScript : MonoBehaviour
{
	public GameObject m_ArrowSliderPrefab;
	public UIScrollList m_ScrollList;
	public GameObject m_NameGameObject;
	public SpriteText m_SkillLevelText;
	public SimpleSpriteSystemFont m_SkillNameSprite;

	private SIM_Monster m_Monster;
	private int m_SkillIndex;
	private Action<long, int> m_SkillDeleteAction;
	private Action m_CloseAction;

	public void OpenWindow(SIM_Monster monster, int skillIndex, MonsterCardSystemFontServerScript systemFontServer, Action<long, int> skillDeleteAction, Action closeAction)
	{
		// Takes the name from the font server's layout 0 slot for this skill, so skillIndex must
		// be below 5 and the server's Setup must already have written the texts; the separate name
		// sprite is hidden.
		systemFontServer.GetSkillNameObject(m_NameGameObject, 0, skillIndex);
		m_SkillNameSprite.gameObject.SetActive(false);

		OpenWindow(monster, skillIndex, skillDeleteAction, closeAction);
	}

	public void OpenWindow(SIM_Monster monster, int skillIndex, string skillName, Action<long, int> skillDeleteAction, Action closeAction)
	{
		// Here the name comes from a plain string shown by the name sprite.
		m_SkillNameSprite.m_Text = skillName;

		OpenWindow(monster, skillIndex, skillDeleteAction, closeAction);
	}

	private void OpenWindow(SIM_Monster monster, int skillIndex, Action<long, int> skillDeleteAction, Action closeAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);

		m_Monster = monster;
		m_SkillIndex = skillIndex;
		m_SkillDeleteAction = skillDeleteAction;
		m_CloseAction = closeAction;

		instantiateBaseWindow(this.transform);

		SIM_Monster.Skill skill = monster.skills[skillIndex];
		MonsterSkillDataBase.Skill skillDataBase = AppGlobal.GetMonsterSkill(skill.id);

		m_SkillLevelText.Text = MLTable.GetString(3409) + skill.lv; // LV

		// The description's <val_00> placeholder takes the skill's rate and the <cblu> and <cdef>
		// markers are removed; instantiateListItem then turns <BR> into a newline.
		GameObject skillNameGameObject = instantiateListItem(skillDataBase.desc.Replace("<val_00>", skill.rate.ToString())
		                                        .Replace("<cblu>", string.Empty)
		                                        .Replace("<cdef>", string.Empty));
		m_ScrollList.AddItem(skillNameGameObject);

		// A null delete action means no delete button, so the window is read-only.
		if (skillDeleteAction != null)
		{
			UnityEngine.Object obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowButtonPrefab");
			GameObject deleteGameObject = (UnityEngine.Object.Instantiate(obj) as GameObject);
			MonsterCardSkillContentWindowButtonScript buttonScript = deleteGameObject.GetComponent<MonsterCardSkillContentWindowButtonScript>();
			buttonScript.Initialize(skillDataBase.name, DeleteSkill);
			m_ScrollList.AddItem(deleteGameObject);
		}

		if (m_ScrollList.ContentExtents > m_ScrollList.viewableArea.y)
		{
			instantiateArrowSlider(this.transform);
		}
	}

	public void CloseWindow()
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();

		if (this.m_CloseAction != null)
		{
			this.m_CloseAction();
		}
		Destroy(gameObject);
	}

	private void instantiateBaseWindow(Transform parentTransform)
	{
		UnityEngine.Object obj = ResourceManager.Load("Window/GenericWindow");
		GameObject gameObject = (UnityEngine.Object.Instantiate(obj) as GameObject);
		gameObject.transform.parent = parentTransform;
		gameObject.transform.position = parentTransform.position;
		gameObject.transform.Translate(0.0f, 0.0f, 0.0f);
		
		GenericWindow genericWindow = gameObject.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(644.0f, 495.0f);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;

		// close
		UIButton closeButton = gameObject.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		// The button calls CloseWindow by its name string, so renaming the method breaks the close
		// button.
		closeButton.methodToInvoke = "CloseWindow";
	}

	public GameObject instantiateListItem(string text)
	{
		UnityEngine.Object obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowListItemPrefab");
		GameObject listItemObject = (UnityEngine.Object.Instantiate(obj) as GameObject);
		text = text.Replace("<BR>", "\n");
		MonsterCardSkillContentWindowListItemScript scriptComponent = listItemObject.GetComponent<MonsterCardSkillContentWindowListItemScript>();
		// The list's viewable width is the wrap width, so the text wraps to fit the list
		// horizontally.
		scriptComponent.Setup(text, m_ScrollList.viewableArea.x);
		return listItemObject;
	}

	private void instantiateArrowSlider(Transform parentTransform)
	{
		GameObject gameObject = (UnityEngine.Object.Instantiate(this.m_ArrowSliderPrefab) as GameObject);
		gameObject.transform.parent = parentTransform;
		gameObject.transform.position = parentTransform.position;
		
		ArrowSliderScript arrowSlider = gameObject.GetComponent<ArrowSliderScript>();
		arrowSlider.m_SnapScrollList = true;
		arrowSlider.m_AutoLength = m_ScrollList.viewableArea.y;
		arrowSlider.ScrollList = m_ScrollList;

		GameObjectUtility.SetLayerRecursively(gameObject.transform, parentTransform.gameObject.layer);
	}
	
	private void DeleteSkill()
	{
		if (this.m_SkillDeleteAction != null)
		{
			// Passes the monster's unique id and the skill id, not the index, then closes the
			// window; uniqData must not be null here.
			this.m_SkillDeleteAction(m_Monster.uniqData.u_id, m_Monster.skills[m_SkillIndex].id);
		}
		CloseWindow();
	}
}
