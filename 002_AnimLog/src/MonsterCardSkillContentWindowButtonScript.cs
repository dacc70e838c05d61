/*
 * Asks twice before deleting a skill. A tap opens a first confirmation; its OK opens a second
 * confirmation once the first is gone; only the second OK runs the delete action. m_Lock blocks
 * further taps from the first tap until either Cancel or the final OK clears it.
 */
using UnityEngine;
using System;
using System.Collections;

public class MonsterCardSkillContentWindowButtonScript : MonoBehaviour
{
	private string m_SkillName;
	private Action m_SkillDeleteAction;

	private GameObject m_MessageWindow;

	private bool m_Lock;

	public void Initialize(string skillName, Action skillDeleteAction)
	{
		m_SkillName = skillName;
		m_SkillDeleteAction = skillDeleteAction;
	}

	private void TapDelete()
	{
		if (m_Lock)
		{
			return;
		}
		m_Lock = true;
		UnityEngine.Object obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardMessageWindowPrefab");
		m_MessageWindow = (UnityEngine.Object.Instantiate(obj) as GameObject);

		// Do you want to delete the skill?
		m_MessageWindow.gameObject.transform.position = new Vector3(0.0f, 0.0f, this.transform.position.z - 1.0f);
		MonsterCardMessageWindowScript messageWindow = m_MessageWindow.GetComponent<MonsterCardMessageWindowScript>();
		Action cancelAction = delegate() 
		{
			m_Lock = false;
		};
		messageWindow.OpenWindow(MonsterCardWindowCommonDefine.MessageType.Delete1, TapOkReconfirmation, cancelAction, m_SkillName);
	}

	private void TapOkReconfirmation()
	{
		StartCoroutine(OpenWindowWait());
	}

	private IEnumerator OpenWindowWait()
	{
		// The first window destroys itself right after calling back here, and Unity's
		// destroyed-object comparison makes this field null only once that has happened, so the
		// loop waits at least one frame before opening the next window.
		while (this.m_MessageWindow != null)
		{
			yield return null;
		}

		UnityEngine.Object obj = ResourceManager.Load("SIM/MonsterCardWindow/MonsterCardMessageWindowPrefab");
		this.m_MessageWindow = (UnityEngine.Object.Instantiate(obj) as GameObject);
		this.m_MessageWindow.gameObject.transform.parent = this.transform;
		this.m_MessageWindow.gameObject.transform.position = new Vector3(0.0f, 0.0f, this.transform.position.z - 1.0f);

		// The lock is released on both outcomes of the second window, so the button can be used
		// again.
		System.Action okAction = delegate() 
		{
			if (m_SkillDeleteAction != null)
			{
				m_SkillDeleteAction();
			}
			m_Lock = false;
		};
		System.Action cancelAction = delegate() 
		{
			m_Lock = false;
		};
		MonsterCardMessageWindowScript messageWindow = m_MessageWindow.GetComponent<MonsterCardMessageWindowScript>();
		messageWindow.OpenWindow(MonsterCardWindowCommonDefine.MessageType.Delete2, okAction, cancelAction, m_SkillName);
	}
}
