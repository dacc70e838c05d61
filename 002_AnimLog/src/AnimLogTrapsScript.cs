/*
 * Owns three trap displays, one each for the attacking side, the whole field and the defending
 * side, built from one prefab in Awake. Add routes a trap to a single display by its place. Delete
 * and Exec go to all three, and each display ignores ids it does not hold. Clear and
 * ApplyPlaybackRate fan out to all three, and isActing is true if any of them is acting.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogTrapsScript : MonoBehaviour
{
	protected GameObject m_PrefabTrap;

	[HideInInspector]
	public AnimLogTrapScript m_LTeam;

	[HideInInspector]
	public AnimLogTrapScript m_Center;

	[HideInInspector]
	public AnimLogTrapScript m_RTeam;

	private void Awake()
	{
		// The instances get no parent, so their local positions are world positions: x = -45, 0
		// and 45 at z = 20.
		this.m_PrefabTrap = (ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Prop/PropTrap", typeof(GameObject)) as GameObject);
		GameObject leftTrap = UnityEngine.Object.Instantiate(this.m_PrefabTrap) as GameObject;
		leftTrap.transform.localPosition = new Vector3(-45f, 0f, 20f);
		this.m_LTeam = leftTrap.GetComponent<AnimLogTrapScript>();
		GameObject centerTrap = UnityEngine.Object.Instantiate(this.m_PrefabTrap) as GameObject;
		centerTrap.transform.localPosition = new Vector3(0f, 0f, 20f);
		this.m_Center = centerTrap.GetComponent<AnimLogTrapScript>();
		GameObject rightTrap = UnityEngine.Object.Instantiate(this.m_PrefabTrap) as GameObject;
		rightTrap.transform.localPosition = new Vector3(45f, 0f, 20f);
		this.m_RTeam = rightTrap.GetComponent<AnimLogTrapScript>();
	}

	public void Clear()
	{
		this.m_LTeam.Clear();
		this.m_Center.Clear();
		this.m_RTeam.Clear();
	}

	public void ApplyPlaybackRate(float rate)
	{
		this.m_LTeam.ApplyPlaybackRate(rate);
		this.m_Center.ApplyPlaybackRate(rate);
		this.m_RTeam.ApplyPlaybackRate(rate);
	}

	public bool isActing
	{
		get
		{
			return this.m_LTeam.isActing || this.m_Center.isActing || this.m_RTeam.isActing;
		}
	}

	/// <summary>
	/// Place values outside the known cases fall to the centre display through the default branch.
	/// </summary>
	public void Add(AnimLogComponentsScript components, int id, int place, int type)
	{
		AnimLogTrapScript display = null;
		switch ((Report.BTL_TRAP_PLACE)place)
		{
		case Report.BTL_TRAP_PLACE.ALL:
		default:
			display = this.m_Center;
			break;
		case Report.BTL_TRAP_PLACE.ATTACK:
			display = this.m_LTeam;
			break;
		case Report.BTL_TRAP_PLACE.DEFENCE:
			display = this.m_RTeam;
			break;
		}
		if (display != null)
		{
			display.Add(components, id, type);
		}
	}

	public void Delete(AnimLogComponentsScript components, int id)
	{
		this.m_LTeam.Delete(components, id);
		this.m_Center.Delete(components, id);
		this.m_RTeam.Delete(components, id);
	}

	public void Exec(AnimLogComponentsScript components, int id)
	{
		this.m_LTeam.Exec(components, id);
		this.m_Center.Exec(components, id);
		this.m_RTeam.Exec(components, id);
	}
}
