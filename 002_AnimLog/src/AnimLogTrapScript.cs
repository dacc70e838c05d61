/*
 * Shows the traps set on one spot: a looping effect while any trap is registered, one icon per
 * trap type with a count, and a one-shot effect when a trap fires. Add records each trap id with
 * its type and bumps the count on that type's ShowItem, creating the item on first use. Delete and
 * Exec decrement that count and drop the item once it reaches zero. When several types are
 * present, Update cycles through them every 1.5 seconds, showing one icon at a time with an "x"
 * and its number beside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogTrapScript : MonoBehaviour
{
	/// <summary>
	/// One trap type's icon instance together with how many registered traps have that type.
	/// </summary>
	public class ShowItem
	{
		public GameObject m_InstanceIcon;

		public int m_Num;

		/// <summary>
		/// Destroys the icon and zeroes the count; the owner must still take the item out of
		/// m_ShowItems.
		/// </summary>
		public void Clear()
		{
			if (this.m_InstanceIcon != null)
			{
				UnityEngine.Object.Destroy(this.m_InstanceIcon);
				this.m_InstanceIcon = null;
			}
			this.m_Num = 0;
		}
	}

	public GameObject m_PrefabLoop;

	public GameObject m_PrefabAct;

	public GameObject m_PrefabIconAll;

	public GameObject m_PrefabIconAttack;

	public GameObject m_PrefabIconSkill;

	public GameObject m_PrefabIconX;

	public GameObject m_PrefabNumber;

	protected GameObject m_InstanceLoop;

	protected GameObject m_InstanceAct;

	protected GameObject m_InstanceIconX;

	protected GameObject m_InstanceNumber;

	private AnimLogTrapScript.ShowItem m_TypeAct;

	private AnimLogTrapScript.ShowItem m_TypeAttack;

	private AnimLogTrapScript.ShowItem m_TypeSkill;

	private List<AnimLogTrapScript.ShowItem> m_ShowItems = new List<AnimLogTrapScript.ShowItem>();

	/// <summary>
	/// -1 means no item is shown; otherwise an index into m_ShowItems.
	/// </summary>
	private int m_IndexCurrentShowItem = -1;

	/// <summary>
	/// Seconds since the current item was shown, reset on every switch.
	/// </summary>
	private float m_Time;

	/// <summary>
	/// Trap id to type; whether an id is present decides if Delete and Exec act on this spot at
	/// all.
	/// </summary>
	private Dictionary<int, Report.BTL_TRAP_TYPE> m_TrapIDType = new Dictionary<int, Report.BTL_TRAP_TYPE>();

	/// <summary>
	/// The "x" and number objects are created once and reused for every item, placed just below the
	/// icon position used by CreateItem.
	/// </summary>
	private void ShowNumber(int number)
	{
		if (this.m_InstanceIconX == null)
		{
			this.m_InstanceIconX = (UnityEngine.Object.Instantiate(this.m_PrefabIconX) as GameObject);
			this.m_InstanceIconX.transform.parent = base.transform;
			this.m_InstanceIconX.transform.localPosition = new Vector3(-16f, -120f, 0f);
		}
		this.m_InstanceIconX.SetActive(true);
		if (this.m_InstanceNumber == null)
		{
			this.m_InstanceNumber = (UnityEngine.Object.Instantiate(this.m_PrefabNumber) as GameObject);
			this.m_InstanceNumber.transform.parent = base.transform;
			this.m_InstanceNumber.transform.localPosition = new Vector3(-36f, -118f, 0f);
		}
		this.m_InstanceNumber.SetActive(true);
		this.m_InstanceNumber.GetComponent<AnimLogEffectNumberScript>().Set(false, number);
	}

	private void HideNumber()
	{
		if (this.m_InstanceIconX != null)
		{
			this.m_InstanceIconX.SetActive(false);
		}
		if (this.m_InstanceNumber != null)
		{
			this.m_InstanceNumber.SetActive(false);
		}
	}

	private void Show(AnimLogTrapScript.ShowItem showItem)
	{
		showItem.m_InstanceIcon.SetActive(true);
		this.ShowNumber(showItem.m_Num);
	}

	private void Hide(AnimLogTrapScript.ShowItem showItem)
	{
		showItem.m_InstanceIcon.SetActive(false);
		this.HideNumber();
	}

	/// <summary>
	/// Hides the current item if the index is valid, then advances with wraparound: with three
	/// items at index 2, (2 + 1) % 3 = 0 returns to the first.
	/// </summary>
	private void NextShowItem()
	{
		if (this.m_IndexCurrentShowItem >= 0 && this.m_IndexCurrentShowItem < this.m_ShowItems.Count)
		{
			this.Hide(this.m_ShowItems[this.m_IndexCurrentShowItem]);
		}
		if (this.m_ShowItems.Count > 0)
		{
			this.m_IndexCurrentShowItem++;
			this.m_IndexCurrentShowItem %= this.m_ShowItems.Count;
			this.Show(this.m_ShowItems[this.m_IndexCurrentShowItem]);
		}
	}

	private void UpdateShowItems()
	{
		if (this.m_ShowItems.Count <= 0)
		{
			return;
		}
		this.m_Time += Time.deltaTime;
		// Each item stays on screen for 1.5 seconds before the next one is shown.
		if (this.m_Time >= 1.5f)
		{
			this.m_Time = 0f;
			this.NextShowItem();
		}
	}

	/// <summary>
	/// Resetting the index to -1 makes the next CreateItem show its item immediately.
	/// </summary>
	public void Clear()
	{
		if (this.m_InstanceIconX != null)
		{
			UnityEngine.Object.Destroy(this.m_InstanceIconX);
			this.m_InstanceIconX = null;
		}
		if (this.m_InstanceNumber != null)
		{
			UnityEngine.Object.Destroy(this.m_InstanceNumber);
			this.m_InstanceNumber = null;
		}
		if (this.m_TypeAct != null)
		{
			this.m_TypeAct.Clear();
			this.m_TypeAct = null;
		}
		if (this.m_TypeAttack != null)
		{
			this.m_TypeAttack.Clear();
			this.m_TypeAttack = null;
		}
		if (this.m_TypeSkill != null)
		{
			this.m_TypeSkill.Clear();
			this.m_TypeSkill = null;
		}
		this.m_IndexCurrentShowItem = -1;
		this.m_Time = 0f;
		this.m_ShowItems.Clear();
		this.m_TrapIDType.Clear();
		if (this.m_InstanceLoop != null)
		{
			UnityEngine.Object.Destroy(this.m_InstanceLoop);
			this.m_InstanceLoop = null;
		}
		if (this.m_InstanceAct != null)
		{
			UnityEngine.Object.Destroy(this.m_InstanceAct);
			this.m_InstanceAct = null;
		}
	}

	/// <summary>
	/// A new item starts hidden with a count of 1; if nothing is current yet, it becomes current at
	/// index 0 and is shown at once.
	/// </summary>
	private AnimLogTrapScript.ShowItem CreateItem(GameObject prefabIcon)
	{
		AnimLogTrapScript.ShowItem showItem = new AnimLogTrapScript.ShowItem();
		showItem.m_InstanceIcon = (UnityEngine.Object.Instantiate(prefabIcon) as GameObject);
		showItem.m_InstanceIcon.transform.parent = base.transform;
		showItem.m_InstanceIcon.transform.localPosition = new Vector3(0f, -90f, 0f);
		showItem.m_InstanceIcon.SetActive(false);
		this.m_ShowItems.Add(showItem);
		showItem.m_Num = 1;
		if (this.m_IndexCurrentShowItem < 0)
		{
			this.m_IndexCurrentShowItem = 0;
			this.m_Time = 0f;
			this.Show(showItem);
		}
		return showItem;
	}

	/// <summary>
	/// A repeated id is ignored and plays no sound. Type values outside the known cases are treated
	/// as ACT through the default branch. The loop effect is created with the first registered
	/// trap.
	/// </summary>
	public void Add(AnimLogComponentsScript components, int id, int type)
	{
		if (this.m_TrapIDType.ContainsKey(id))
		{
			return;
		}
		this.m_TrapIDType.Add(id, (Report.BTL_TRAP_TYPE)type);
		switch ((Report.BTL_TRAP_TYPE)type)
		{
		case Report.BTL_TRAP_TYPE.ACT:
		default:
			if (this.m_TypeAct == null)
			{
				this.m_TypeAct = this.CreateItem(this.m_PrefabIconAll);
			}
			else
			{
				this.m_TypeAct.m_Num++;
			}
			break;
		case Report.BTL_TRAP_TYPE.ATTACK:
			if (this.m_TypeAttack == null)
			{
				this.m_TypeAttack = this.CreateItem(this.m_PrefabIconAttack);
			}
			else
			{
				this.m_TypeAttack.m_Num++;
			}
			break;
		case Report.BTL_TRAP_TYPE.SKILL:
			if (this.m_TypeSkill == null)
			{
				this.m_TypeSkill = this.CreateItem(this.m_PrefabIconSkill);
			}
			else
			{
				this.m_TypeSkill.m_Num++;
			}
			break;
		}
		components.m_Properties.Sounds.m_SE_TrapSet.Play();
		if (this.m_InstanceLoop == null)
		{
			this.m_InstanceLoop = (UnityEngine.Object.Instantiate(this.m_PrefabLoop) as GameObject);
			this.m_InstanceLoop.transform.parent = base.transform;
			this.m_InstanceLoop.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Taken by ref so the caller's m_TypeAct, m_TypeAttack or m_TypeSkill field is set to null on
	/// removal, which makes the next Add of that type create a fresh item.
	/// </summary>
	private void DecrementShowItem(ref AnimLogTrapScript.ShowItem showItem)
	{
		if (showItem == null)
		{
			return;
		}
		showItem.m_Num--;
		if (showItem.m_Num <= 0)
		{
			// Whether the item is current and where it sits are read before Remove, because
			// removal shifts the later indices.
			bool isCurrent = this.m_IndexCurrentShowItem >= 0 && this.m_ShowItems[this.m_IndexCurrentShowItem] == showItem;
			int removedIndex = this.m_ShowItems.IndexOf(showItem);
			if (isCurrent)
			{
				this.Hide(showItem);
			}
			showItem.Clear();
			this.m_ShowItems.Remove(showItem);
			showItem = null;
			// Keeps the same item on screen when an earlier one goes: with [A, B, C] showing C at
			// index 2, removing A moves C to index 1, so the index drops to 1.
			if (!isCurrent && removedIndex >= 0 && removedIndex < this.m_IndexCurrentShowItem)
			{
				this.m_IndexCurrentShowItem--;
			}
			if (isCurrent)
			{
				if (this.m_ShowItems.Count > 0)
				{
					// The next item has slid into the removed slot; the modulo wraps when the last
					// slot was removed: [A, B, C] showing C, remove C, 2 % 2 = 0 shows A.
					this.m_IndexCurrentShowItem %= this.m_ShowItems.Count;
					this.m_Time = 0f;
					this.Show(this.m_ShowItems[this.m_IndexCurrentShowItem]);
				}
				else
				{
					this.m_IndexCurrentShowItem = -1;
					this.m_Time = 0f;
				}
			}
		}
	}

	/// <summary>
	/// An unknown id is ignored. Otherwise the type's count is decremented, the id is forgotten and
	/// the delete sound plays; the loop effect is destroyed only when no ids remain on this spot.
	/// </summary>
	public void Delete(AnimLogComponentsScript components, int id)
	{
		if (!this.m_TrapIDType.ContainsKey(id))
		{
			return;
		}
		Report.BTL_TRAP_TYPE trapType = this.m_TrapIDType[id];
		switch (trapType)
		{
		case Report.BTL_TRAP_TYPE.ACT:
		default:
			this.DecrementShowItem(ref this.m_TypeAct);
			break;
		case Report.BTL_TRAP_TYPE.ATTACK:
			this.DecrementShowItem(ref this.m_TypeAttack);
			break;
		case Report.BTL_TRAP_TYPE.SKILL:
			this.DecrementShowItem(ref this.m_TypeSkill);
			break;
		}
		this.m_TrapIDType.Remove(id);
		components.m_Properties.Sounds.m_SE_TrapDelete.Play();
		if (this.m_TrapIDType.Count <= 0 && this.m_InstanceLoop != null)
		{
			UnityEngine.Object.Destroy(this.m_InstanceLoop);
			this.m_InstanceLoop = null;
		}
	}

	/// <summary>
	/// Spawns the act effect and decrements the type's count, but the id stays in m_TrapIDType, so
	/// the loop effect is kept.
	/// </summary>
	public void Exec(AnimLogComponentsScript components, int id)
	{
		if (!this.m_TrapIDType.ContainsKey(id))
		{
			return;
		}
		this.m_InstanceAct = (UnityEngine.Object.Instantiate(this.m_PrefabAct) as GameObject);
		this.m_InstanceAct.transform.parent = base.transform;
		this.m_InstanceAct.transform.localPosition = Vector3.zero;
		Report.BTL_TRAP_TYPE trapType = this.m_TrapIDType[id];
		switch (trapType)
		{
		case Report.BTL_TRAP_TYPE.ACT:
		default:
			this.DecrementShowItem(ref this.m_TypeAct);
			break;
		case Report.BTL_TRAP_TYPE.ATTACK:
			this.DecrementShowItem(ref this.m_TypeAttack);
			break;
		case Report.BTL_TRAP_TYPE.SKILL:
			this.DecrementShowItem(ref this.m_TypeSkill);
			break;
		}
		components.m_Properties.Sounds.m_SE_TrapExec.Play();
	}

	/// <summary>
	/// True while the act effect object exists; Update destroys it once neither its animation nor
	/// its particles are playing.
	/// </summary>
	public bool isActing
	{
		get
		{
			return this.m_InstanceAct != null;
		}
	}

	private void Update()
	{
		this.UpdateShowItems();
		if (this.m_InstanceAct && !AnimLog.Action.Utl.isPlaying(this.m_InstanceAct) && !AnimLog.Action.Utl.isPlayingParticle(this.m_InstanceAct))
		{
			UnityEngine.Object.Destroy(this.m_InstanceAct);
			this.m_InstanceAct = null;
		}
	}

	public void ApplyPlaybackRate(float rate)
	{
		AnimLog.Util.ApplayPlaybackRate(this.m_InstanceLoop, rate);
		AnimLog.Util.ApplayPlaybackRate(this.m_InstanceAct, rate);
	}
}
