/*
 * Drives one monster group on the battle field: a boss actor, follower actors whose number comes
 * from the HC value, an HP number, status, parameter and reaction widgets, and an edition icon.
 * Init, or the decoy and alter variants, create the actors. The Act_ methods then forward each
 * command to the boss and every follower, and isActing reports when all of them have finished. The
 * follower count is HC divided by the unit count, capped at the slot count, so damage and healing
 * add or remove followers. One of the Init methods must run before any method that uses the boss.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AnimLogGroupMonsterScript : MonoBehaviour {

	public GameObject					m_SlotBoss;
	public GameObject[]					m_SlotFollowers;

	public GameObject					m_PrefabBoss;
	public GameObject					m_PrefabFollower;
	public GameObject 					m_Shadow;

	protected GameObject m_AwakeningEffect;

	public AnimLogEffectNumberScript	m_HPNumber;
	public AnimLogStatusIconsScript		m_Status;
	public AnimLogParamEffectScript		m_Params;
	public AnimLogReactionScript		m_Reactions;

	public GameObject					m_EditionIconBase;
	public PackedSprite					m_EditionIcon;

	protected AnimLogFollowerTexture	m_FollowerPrefab = new AnimLogFollowerTexture();
	protected AnimLogActorMonsterBossScript
										m_ScriptBoss;
	protected List<AnimLogActorMonsterFollowerScript>
										m_ScriptFollowers = new List<AnimLogActorMonsterFollowerScript>();
	protected MonsterInitDesc			m_Data;
	/// <summary>
	/// Stays 100 until InitFollowers or InitAs replaces it. Both clamp it to at least 1, so the
	/// division in NumFollowersFromHC never divides by zero.
	/// </summary>
	protected int						m_UnitCount = 100;

	public void
	SetBossPlayBackRate(float rate)
	{
		m_ScriptBoss.SetPlayBackRate(rate);
	}
	public bool
	Equal(int posmask)
	{
		// Matches a group by the position mask in its data, so m_Data must already be set.
		return (m_Data.posmask == posmask);
	}

	public int
	NumFollowersFromHC(int HC)
	{
		// Integer division, then a cap at the slot count. For example, HC 350 with a unit of 100
		// and 5 slots gives 3, and HC 900 gives 9, capped to 5.
		int numFollowers = (int)(HC / m_UnitCount);
		numFollowers = Math.Min(numFollowers, (int)m_SlotFollowers.Length);
		return numFollowers;
	}

	public bool
	IsLSize()
	{
		return m_Data.is_large_size;
	}
	
	public MonsterInitDesc
	GetData()
	{
		return m_Data;
	}

	public int
	GetUnitCount()
	{
		return m_UnitCount;
	}

	private void
	ClearFollowers()
	{
		foreach (AnimLogActorMonsterFollowerScript Follower in m_ScriptFollowers) {
			Follower.Clear();
			Destroy(Follower.gameObject);
		}
		m_ScriptFollowers.Clear();
	}

	public void
	InitFollowers(MonsterInitDesc mns, int UnitCount)
	{
		// The follower texture is prepared once here and shared by every follower created
		// afterwards.
		m_FollowerPrefab.Init(mns.id, mns.t_id);

		m_UnitCount = UnitCount;
		m_UnitCount = Mathf.Max(1, m_UnitCount);

		int numFollowers = NumFollowersFromHC(mns.hc);
		CreateFollowers(mns, numFollowers);
	}

	private void
	CreateFollower(MonsterInitDesc mns, int i)
	{
		GameObject Original = Instantiate(m_PrefabFollower) as GameObject;
		AnimLogActorMonsterFollowerScript newFollower = Original.GetComponent<AnimLogActorMonsterFollowerScript>();
		if (newFollower) {
			// Follower i goes on slot i, so callers must keep i below m_SlotFollowers.Length;
			// counts from NumFollowersFromHC always do.
			newFollower.Init(m_FollowerPrefab, i, mns, m_SlotFollowers[i]);
			m_ScriptFollowers.Add(newFollower);
		}
	}

	public void
	CreateFollowers(MonsterInitDesc	mns, int numInit)
	{
		for (int i = 0; i < numInit; ++i) {
			CreateFollower(mns, i);
		}
	}

	private void
	ClearBoss()
	{
		if (m_ScriptBoss) {
			m_ScriptBoss.Clear();
			Destroy(m_ScriptBoss.gameObject);
			m_ScriptBoss = null;
		}
	}

	public void
	InitBoss(MonsterInitDesc mns)
	{
		GameObject Original = Instantiate(m_PrefabBoss) as GameObject;
		m_ScriptBoss = Original.GetComponent<AnimLogActorMonsterBossScript>();
		if (m_ScriptBoss) {
			m_ScriptBoss.Init(mns);
			m_ScriptBoss.AttachToSlot(m_SlotBoss);

			// 鬱憤の侵食エフェクト
			if (mns.show_type == MonsterInitDesc.ShowType.Normal)
			{
				// Only normally shown groups get the effect. Level 2 uses awaken20, level 1 uses
				// awaken10, and other levels get none; large monsters get it at 1.5 scale.
				if (mns.awake_lv == 2)
				{
					GameObject Original2 = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_awaken20", typeof(GameObject)) as GameObject;
					m_AwakeningEffect = Instantiate(Original2) as GameObject;
					m_AwakeningEffect.transform.parent = transform;
					m_AwakeningEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					m_AwakeningEffect.SetActive(true);
					if (mns.is_large_size)
					{
						m_AwakeningEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
				else if (mns.awake_lv == 1)
				{
					GameObject Original2 = ResourceManager.Load("SIM/AnimationLog/Prefabs/Effects/eff_mjs_cm_awaken10", typeof(GameObject)) as GameObject;
					m_AwakeningEffect = Instantiate(Original2) as GameObject;
					m_AwakeningEffect.transform.parent = transform;
					m_AwakeningEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					m_AwakeningEffect.SetActive(true);
					if (mns.is_large_size)
					{
						m_AwakeningEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
				}
			}
		}
	}

	public void
	Clear()
	{
		// Clears the widgets and destroys the boss and all followers; the group object itself
		// stays.
		m_HPNumber.Clear();
		m_Status.Clear();
		m_Params.Clear();
		m_Reactions.Clear();
		ClearBoss();
		ClearFollowers();
	}

	public void
	Init(MonsterInitDesc mns, int UnitCount, GameObject Slot)
	{
		m_Data = mns;
		SetPosition(Slot);
		SetHC(mns.hc);
		// The edition icon appears only for normally shown groups; any other show type passes 0,
		// which hides it.
		SetEdition((m_Data.show_type == MonsterInitDesc.ShowType.Normal)? mns.edition_type : 0);
		InitBoss(mns);
		InitFollowers(mns, UnitCount);
	}


	// Appear
	private IEnumerator
	InitFolowersAs(MonsterInitDesc mns, int numInit)
	{
		// Spawns one follower per frame and starts its appear action, so a large group fills in
		// over several frames.
		for (int i = 0; i < numInit; ++i) {
			CreateFollower(mns, i);
			m_ScriptFollowers[i].Act_Appear();
			yield return null;
		}
	}

	private void
	InitAs(
	AnimLogGroupMonsterScript			mns,
	int									posmask,
	GameObject							position,
	MonsterInitDesc.ShowType			showtype,
	int									num
	)
	{
		// This group gets its own new descriptor filled from the source group, and posmask and
		// show type are then set on that descriptor only.
		m_Data = new MonsterInitDesc();
		mns.GetData().Copy(m_Data);
		m_Data.posmask = posmask;
		m_Data.show_type = showtype;

		SetPosition(position);
		SetHC(num);
		SetEdition((m_Data.show_type == MonsterInitDesc.ShowType.Normal)? m_Data.edition_type : 0);
		InitBoss(m_Data);
		m_ScriptBoss.Act_Appear();

		m_FollowerPrefab.Init(m_Data.id, m_Data.t_id);
		// The unit count comes from the source group, but the follower count comes from the HC
		// just set, read back through GetHC; it is 0 when there is no HP number.
		m_UnitCount = mns.GetUnitCount();
		m_UnitCount = Mathf.Max(1, m_UnitCount);
		int numFollowers = NumFollowersFromHC(GetHC());
		StartCoroutine(InitFolowersAs(m_Data, numFollowers));
	}

	public void
	InitAsDecoy(
	AnimLogGroupMonsterScript			mns,
	int									posmask,
	GameObject							position,
	int									num
	)
	{
		// A decoy copies the source group in grayscale, with an HC supplied by the caller.
		InitAs(mns, posmask, position, MonsterInitDesc.ShowType.GrayScale, num);
	}
	
	public void
	InitAsAlter(
	AnimLogGroupMonsterScript			mns,
	int									posmask,
	GameObject							position
	)
	{
		// An alter copies the source group shown transparent, with the source's current HC.
		InitAs(mns, posmask, position, MonsterInitDesc.ShowType.Transparent, mns.GetHC());
	}

	public void
	SetPosition(GameObject Slot)
	{
		transform.position = Slot.transform.position;
		transform.localScale = Slot.transform.localScale;
		// The HP number and edition icon take the same scale as the slot.
		m_HPNumber.transform.localScale = transform.localScale;
		m_EditionIconBase.transform.localScale = transform.localScale;
	}

	public void
	SetEdition(int edition)
	{
		if (m_EditionIcon) {
			// Editions 1 to 3 select patterns 0 to 2; 0 and any other value hide the icon.
			switch (edition) {
			case 0:
			default:
				m_EditionIcon.gameObject.SetActive(false);
				break;
			case 1:
				SpriteUtility.SetPattern2(m_EditionIcon, 0);
				break;
			case 2:
				SpriteUtility.SetPattern2(m_EditionIcon, 1);
				break;
			case 3:
				SpriteUtility.SetPattern2(m_EditionIcon, 2);
				break;
			}
		}
	}

	public void
	SetHC(int hc)
	{
		if (m_HPNumber) {
			m_HPNumber.Set(false, hc);
		}
	}

	public void
	AddHC(int hc) {
		if (m_HPNumber) {
			// The sum goes through Set, so a negative result is shown and stored as its absolute
			// value in damage frames. For example, HC 50 plus -80 shows 30, and Get then returns
			// 30.
			int val = m_HPNumber.Get() + hc;
			m_HPNumber.Set(false, val);
		}
	}

	public int
	GetHC()
	{
		if (m_HPNumber) {
			return m_HPNumber.Get();
		} else {
			return 0;
		}
	}

	public Vector3
	GetHitEffectPos()
	{
		return m_ScriptBoss.GetHitEffectPos();
	}

	public Vector3
	GetPoisonEffectPos()
	{
		return m_ScriptBoss.GetPoisonEffectPos();
	}

	public GameObject
	GetCutInInstance()
	{
		return m_ScriptBoss.GetCutInInstance();
	}

	public bool
	isActing
	{
		get {
			// True while the boss, any follower, or the status, parameter or reaction widget is
			// still acting; the checks stop at the first busy one.
			if (m_ScriptBoss.isActing) {
				return true;
			}
			for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
				if (m_ScriptFollowers[i].isActing) {
					return true;
				}
			}
			if (m_Status.isActing) {
				return true;
			}
			if (m_Params.isActing) {
				return true;
			}
			if(m_Reactions.isActing) {
				return true;
			}

			return false;
		}
	}

	public void
	Act_Idle()
	{
		m_ScriptBoss.Act_Idle();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_Idle();
		}
	}

	public void
	Act_Walk()
	{
		m_ScriptBoss.Act_Walk();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_Walk();
		}
	}

	public void
	Act_AttackBlow()
	{
		m_ScriptBoss.Act_AttackBlow();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_AttackBlow();
		}
	}

	public void
	Act_AttackShoot(int type)
	{
		m_ScriptBoss.Act_AttackShoot(type);
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_AttackShoot(type);
		}
	}

	public void
	Act_Flash()
	{
		m_ScriptBoss.Act_Flash();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_Flash();
		}
	}

	public void
	Act_WSklBk()
	{
		m_ScriptBoss.Act_WSklBk();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_WSklBk();
		}
	}

	public void
	Act_Fail()
	{
	    m_ScriptBoss.Act_Fail();
	    for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
	        m_ScriptFollowers[i].Act_Fail();
	    }
	}

	public void
	Act_DamageHit()
	{
		m_ScriptBoss.Act_DamageHit();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_DamageHit();
		}
	}

	public void
	Act_Die()
	{
		// Hides the shadow, HP number, edition icon and awakening effect. Act_Heal shows the HP
		// number, edition icon and effect again.
		m_ScriptBoss.Act_Die();
		m_Shadow.SetActive(false);
		m_HPNumber.gameObject.SetActive(false);
		m_Status.Act_Die();
		m_EditionIconBase.SetActive(false);
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			if (m_ScriptFollowers[i].Live) {
				// Each living follower gets its own Random.value times 0.5, a number from 0 to
				// 0.5, as its Act_Die argument.
				m_ScriptFollowers[i].Act_Die(UnityEngine.Random.value * 0.5f);
			}
		}
		if (m_AwakeningEffect)
		{
			m_AwakeningEffect.SetActive(false);
		}
	}

	public void
	Act_DamageReaction(int damage, int HC)
	{
		SetHC(HC);
		// Followers at or above the new count die. For example, a drop to HC 250 with a unit of
		// 100 kills living followers 2 and up; none are revived here.
		int numFollowers = NumFollowersFromHC(HC);
		for (int i = numFollowers; i < m_ScriptFollowers.Count; ++i) {
			if (m_ScriptFollowers[i].Live) {
				m_ScriptFollowers[i].Act_Die(UnityEngine.Random.value * 0.5f);
			}
		}
	}

	public void
	Act_Heal(int recover)
	{
		// Uses the total before AddHC to decide whether the group comes back, restoring what
		// Act_Die hid.
		if ((m_HPNumber.Get() + recover) > 0) {
			m_HPNumber.gameObject.SetActive(true);
			m_EditionIconBase.SetActive(true);
			if (m_AwakeningEffect)
			{
				m_AwakeningEffect.SetActive(true);
			}
		}
		AddHC(recover);
		m_ScriptBoss.Act_Heal();
		int numFollowers = NumFollowersFromHC(GetHC());
		// The count is capped at the followers actually created, because NumFollowersFromHC caps
		// only at the slot count.
		numFollowers = Math.Min(numFollowers, m_ScriptFollowers.Count);
		for (int i = 0; i < numFollowers; ++i) {
			m_ScriptFollowers[i].Act_Heal();
		}
	}

    public void ApplyPlaybackRate(float rate)
    {
        // The params and reactions also receive the rate directly after the call on the whole
        // object tree.
        AnimLog.Util.ApplayPlaybackRate(this.gameObject, rate);

		m_Params.ApplyPlaybackRate(rate);
		m_Reactions.ApplyPlaybackRate(rate);
    }

	public void
	Add_HealReaction(
	AnimLogComponentsScript		components,
	int							recover)
	{
		m_Reactions.Add_Heal(this, components, recover);
	}

	public void
	Add_DamageReaction(
	AnimLogComponentsScript		components,
	int							damage,
	int							HC)
	{
		m_Reactions.Add_Damage(this, components, damage, HC);
	}

	// Miss
	public void
	Act_Miss()
	{
		m_ScriptBoss.Act_Miss();
		for (int i = 0; i < m_ScriptFollowers.Count; ++i) {
			m_ScriptFollowers[i].Act_Miss();
		}
	}
}
