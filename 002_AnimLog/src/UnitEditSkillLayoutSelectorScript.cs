/*
 * Shows a window offering three unit layouts (skill up, skill learn, monster awake) and reports
 * the chosen one through callbacks. OpenWindow stores the callbacks and tutorial state, builds the
 * shared window frame and, in one tutorial step, adds an arrow. The tap handlers then either
 * refuse the choice or pass it to tapButton. CloseWindow and tapButton both unregister the back
 * handler, pop the QuitManager stack, call one callback and destroy this object.
 */
using System;
using UnityEngine;

public class UnitEditSkillLayoutSelectorScript : MonoBehaviour
{
	public GameObject m_SkillUpButton;
	
	private Action<int> m_OkAction;
	private Action m_CancelAction;
	private UnitEditCommonDefine.TutorialInfo m_bTutorialInfo=null;
	
	public void OpenWindow(Action<int> okAction, Action cancelAction, UnitEditCommonDefine.TutorialInfo tutorialInfo)
	{
		// Pushing first and then registering CloseWindow makes the back key close this window;
		// CloseWindow and tapButton undo both steps in reverse order.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CloseWindow);
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		m_bTutorialInfo = tutorialInfo;
		
		instantiateBaseWindow(transform);
		
		// tutorialInfo must be non-null, since Mode is read here and again in the tap handlers.
		if (m_bTutorialInfo.Mode==UnitEditCommonDefine.TutorialMode.Synth &&
			m_bTutorialInfo.Value==UnitEditCommonDefine.TutorialValue.SynthBaseSet)
		{
			GameObject tutorialArrow = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
			// Parenting to the skill-up button keeps the arrow with it; Translate then offsets it
			// 12 units up and -0.1 on z from the button's position.
			tutorialArrow.transform.parent = m_SkillUpButton.transform;
			tutorialArrow.transform.position = m_SkillUpButton.transform.position;
			tutorialArrow.transform.Translate(0.0f, 12.0f, -0.1f);
		}
	}
	
	public void CloseWindow()
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
		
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
		genericWindow.m_WindowSize = new Vector2(800, 495);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericWindow.m_Text = string.Empty;
		
		var closeButton = instance.transform.FindChild("CloseButton").GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		// The button calls its target by method name, so renaming CloseWindow silently breaks the
		// close button.
		closeButton.methodToInvoke = "CloseWindow";
	}
	
	void TapButtonLayoutSU()
	{
		tapButton(UnitEditCommonDefine.UnitLayout.SkillUp);
	}
	
	void TapButtonLayoutSL()
	{
		// While any tutorial mode is active, this choice is refused with an error window and the
		// selector stays open.
		if (m_bTutorialInfo.Mode != UnitEditCommonDefine.TutorialMode.None)
		{
			UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SysnthTutorialError1, null, null);
			return;
		}
		
		tapButton(UnitEditCommonDefine.UnitLayout.SkillLearn);
	}
	
	void TapButtonLayoutMA()
	{
		if (m_bTutorialInfo.Mode != UnitEditCommonDefine.TutorialMode.None)
		{
			UnitEditApplicationScript.OpenOkWindow(UnitEditCommonDefine.MessageType.SysnthTutorialError2, null, null);
			return;
		}
		
		tapButton(UnitEditCommonDefine.UnitLayout.MonsterAwake);
	}
	
	private void tapButton(UnitEditCommonDefine.UnitLayout unitLayout)
	{
		QuitManager.UnregisterBackDelegate(CloseWindow);
		QuitManager.PopBackDelegate();
		
		if (m_OkAction != null)
		{
			m_OkAction((int)unitLayout);
		}
		
		destroyWindow();
	}
}
