/*
 * Starts the animation-log viewer scene from Start through CoStart. It blacks out the screen,
 * clears the components, starts the property setup running alongside and locks input. After
 * loading the asset bundles it builds the stage from the monster and commander scripts found under
 * m_ViewerFolder and lets a context script fill the playback script. When the 0.2 s fade-in and
 * the property setup have both finished, it plays the director and unlocks input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerApplicationScript : MonoBehaviour
{
	protected GameObject m_OuterUI;

	public UIManager m_UIManager;

	public AnimLogComponentsScript m_Components;

	public GameObject m_ViewerFolder;

	/// <summary>
	/// Highest m_HC among the monsters; an empty array gives 0.
	/// </summary>
	private int MaximumHC(AnimLogViewerMonsterScript[] monsters)
	{
		int num = 0;
		for (int i = 0; i < monsters.Length; i++)
		{
			num = Math.Max(monsters[i].m_HC, num);
		}
		return num;
	}

	private IEnumerator SetUpBundle()
	{
		// The bundle base address is set before the version XML is loaded.
		ServerComWork.stBundleURL = "https://203.0.113.27/contents/";
		yield return base.StartCoroutine(ResourceManager.LoadVersionXML(true));
		Queue<string> names = new Queue<string>();
		names.Enqueue("SIM_UI");
		names.Enqueue("SIM_AnimationLog");
		names.Enqueue("Cards_AnimationLog");
		names.Enqueue("SE");
		names.Enqueue("SIM_Report");
		// Bundles load in queue order and loading stops at the first reported error; the caller is
		// not told and carries on.
		while (names.Count > 0)
		{
			string name = names.Dequeue();
			yield return base.StartCoroutine(ResourceManager.LoadAssetBundle(name));
			string error = ResourceManager.GetLastErrorMessage();
			if (!string.IsNullOrEmpty(error))
			{
				yield break;
			}
		}
		yield break;
	}

	private IEnumerator CoStart()
	{
		FadeManager.SetBlack();
		this.m_Components.Clear();
		Coroutine PropertySetup = base.StartCoroutine(this.m_Components.m_Properties.Setup());
		if (this.m_UIManager)
		{
			this.m_UIManager.LockInput();
		}
		yield return base.StartCoroutine(this.SetUpBundle());
		AnimLogViewerMonsterScript[] monsters = this.m_ViewerFolder.GetComponentsInChildren<AnimLogViewerMonsterScript>();
		AnimLogViewerCommanderScript[] commanders = this.m_ViewerFolder.GetComponentsInChildren<AnimLogViewerCommanderScript>();
		int com_num = 0;
		// A commander on side ATK names the attacker and any other side names the defender; if
		// several share a side, the last one found wins.
		while (com_num < commanders.Length)
		{
			if (commanders[com_num].m_Side == Report.BTL_SIDE_KIND.ATK)
			{
				AnimLog.Character.m_CmdAttack = commanders[com_num].name;
			}
			else
			{
				AnimLog.Character.m_CmdDefense = commanders[com_num].name;
			}
			com_num++;
		}
		// The unit count is the highest HC divided by 20, never below 10: HC 300 gives 15, while
		// HC 100 gives 5, which is raised to 10.
		int unitCount = this.MaximumHC(monsters) / 20;
		this.m_Components.m_UnitCount = Math.Max(10, unitCount);
		this.m_Components.m_Stage.Init(monsters, this.m_Components.m_UnitCount);
		this.m_Components.m_Stage.Init(commanders);
		AnimLogViewerContextScript context = this.m_ViewerFolder.GetComponentInChildren<AnimLogViewerContextScript>();
		if (context != null)
		{
			context.Setup(this.m_Components);
		}
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		// Waits for the property setup started earlier, which ran while the bundles loaded.
		yield return PropertySetup;
		this.m_Components.m_Director.Play();
		if (this.m_UIManager)
		{
			this.m_UIManager.UnlockInput();
		}
		yield break;
	}

	private void Start()
	{
		base.StartCoroutine(this.CoStart());
	}
}
