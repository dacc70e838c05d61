/*
 * Shows up to five skill slots of a monster. Tapping a name returns that slot's index through the
 * ok callback and closes the window; tapping its content opens a detail window on top. OpenWindow
 * stores the monster and callbacks, builds the frame, prepares the font server with the monster,
 * and then fills each slot through makeButton, which disables slots without a usable skill. m_Lock
 * stops a second detail window from opening until the first one reports back.
 */
using System;
using UnityEngine;

public class UnitEditSkillSelectorScript : MonoBehaviour
{
	public GameObject m_ObjectSkill1Name;
	public GameObject m_ObjectSkill2Name;
	public GameObject m_ObjectSkill3Name;
	public GameObject m_ObjectSkill4Name;
	public GameObject m_ObjectSkill5Name;
	
	public UIButton m_ButtonSkill1Name;
	public UIButton m_ButtonSkill2Name;
	public UIButton m_ButtonSkill3Name;
	public UIButton m_ButtonSkill4Name;
	public UIButton m_ButtonSkill5Name;
	
	public UIButton m_ButtonSkill1Content;
	public UIButton m_ButtonSkill2Content;
	public UIButton m_ButtonSkill3Content;
	public UIButton m_ButtonSkill4Content;
	public UIButton m_ButtonSkill5Content;
	
	public MonsterCardSystemFontServerScript m_SystemFontServer;
	
	private SIM_Monster m_Monster;
	private Action<int> m_OkAction;
	private Action m_CancelAction;
	/// <summary>
	/// Set when a detail window opens; only the ok callback handed to that window clears it.
	/// </summary>
	private bool m_Lock=false;
	
	public void OpenWindow(SIM_Monster monster, Action<int> okAction, Action cancelAction)
	{	
		m_Monster = monster;
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		instantiateBaseWindow(transform);
		// Setup has to run before makeButton, which asks the font server for skill name objects.
		m_SystemFontServer.Setup(m_Monster,true);
		
		makeButton(m_ObjectSkill1Name, m_ButtonSkill1Name, m_ButtonSkill1Content, 0);
		makeButton(m_ObjectSkill2Name, m_ButtonSkill2Name, m_ButtonSkill2Content, 1);
		makeButton(m_ObjectSkill3Name, m_ButtonSkill3Name, m_ButtonSkill3Content, 2);
		makeButton(m_ObjectSkill4Name, m_ButtonSkill4Name, m_ButtonSkill4Content, 3);
		makeButton(m_ObjectSkill5Name, m_ButtonSkill5Name, m_ButtonSkill5Content, 4);
	}
	
	public void CloseWindow()
	{
		if (m_CancelAction != null)
		{
			m_CancelAction();
		}
		
		destroyWindow();
	}
	
	private void destroyWindow()
	{
		GameObject.Destroy(gameObject);
	}
	
	private void instantiateBaseWindow(Transform parentTransform)
	{
		var resource = ResourceManager.Load("Window/GenericWindow");
		var instance = Instantiate(resource) as GameObject;
		instance.transform.parent = parentTransform;
		instance.transform.position = parentTransform.position;
		
		var genericWindow = instance.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(736, 460);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;
		
		var closeButton = instance.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}
	
	/// <summary>
	/// A slot is empty when the monster has no skill at that index or the skill's name is "none";
	/// for example, with three skills, indices 3 and 4 are empty. Empty slots get a blank method
	/// name, so taps invoke nothing, and both buttons are shown as disabled.
	/// </summary>
	private void makeButton(GameObject objectSkillName, UIButton buttonSkillName, UIButton buttonSkillContent, int index)
	{
		bool b = false;
		
		if (m_Monster.skills.Length <= index)
		{
			b = true;
		}
		else
		{
			var ms = AppGlobal.GetMonsterSkill(m_Monster.skills[index].id);
			if (ms.name  == "none")
			{
				b = true;
			}
		}
		if (b)
		{
			buttonSkillName.methodToInvoke = string.Empty;
			buttonSkillContent.methodToInvoke = string.Empty;
			buttonSkillName.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			buttonSkillContent.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		else
		{
			m_SystemFontServer.GetSkillNameObject(objectSkillName, 0, index);
		}
	}
	
	void TapButtonSkill1Name()
	{
		tapButtonSkillName(0);
	}
	
	void TapButtonSkill2Name()
	{
		tapButtonSkillName(1);
	}
	
	void TapButtonSkill3Name()
	{
		tapButtonSkillName(2);
	}
	
	void TapButtonSkill4Name()
	{
		tapButtonSkillName(3);
	}
	
	void TapButtonSkill5Name()
	{
		tapButtonSkillName(4);
	}
	
	/// <summary>
	/// Only the ok callback receives the index on this path; the cancel callback is not called.
	/// </summary>
	void tapButtonSkillName(int index)
	{
		if (m_OkAction != null)
		{
			m_OkAction(index);
		}
		
		destroyWindow();
	}
	
	void TapButtonSkill1Content()
	{
		tapButtonSkillContent(0);
	}
	
	void TapButtonSkill2Content()
	{
		tapButtonSkillContent(1);
	}
	
	void TapButtonSkill3Content()
	{
		tapButtonSkillContent(2);
	}
	
	void TapButtonSkill4Content()
	{
		tapButtonSkillContent(3);
	}
	
	void TapButtonSkill5Content()
	{
		tapButtonSkillContent(4);
	}
	
	void tapButtonSkillContent(int index)
	{
		// A repeated tap while a detail window is still open returns here without effect.
		if (m_Lock) return;
		m_Lock = true;
		
		var resource = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardSkillContentWindowPrefab");
		var instance = Instantiate(resource) as GameObject;
		
		SceneManager.AppendSceneRoot(instance);
		
		// Places the detail window at the origin, 11 units lower in z than this selector.
		instance.transform.position = new Vector3(0.0f, 0.0f, transform.position.z - 11.0f);
		
		var script = instance.GetComponent<MonsterCardSkillContentWindowScript>();
		
		Action actionOk = () => { m_Lock = false; };
		
		var skill = AppGlobal.GetMonsterSkill(m_Monster.skills[index].id);
		script.OpenWindow(m_Monster, index, skill.name, null, actionOk);
	}
}
