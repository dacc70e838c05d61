/*
 * Builds and tears down one side's battle formation from either a battle report or viewer
 * component lists. Awake loads the commander prefab and the large and small monster group prefabs,
 * so it must run before any Init, which instantiates them. Place reads a six-bit position mask:
 * more than one set bit selects a large slot, otherwise a small slot. Each created group is
 * attached to the scene root, initialised against its slot object and kept in m_Monsters, or
 * m_Commander for the commander. Later lookups by mask, playback rate changes, decoy and alter
 * add/remove, and Clear all work on those stored groups.
 */
using UnityEngine;
using static Report;
using System.Collections.Generic;

public class MonsterInitDesc
{
	public enum ShowType
	{
		Normal,
		//アニメーションなし,他と同様に表示.デッキ内の絵、スロットル増加アニメの絵などで使用.
		GrayScale,
		//アニメーションはするが,グレースケールにする.自軍ターン終了時に使用する.
		Transparent,	//アニメーションはするが,半透明にして表示する.敵ターン終了時に使用する.
	}
	public int id;
	public int hc;
	public int posmask;
	public int card_direction;
	public int card_move_type;
	public int card_attack_type;
	public int variation;
	public int awake_lv;
	public bool is_large_size;
	public int t_id;
	public int edition_type;
	public ShowType show_type;

	public MonsterInitDesc() {
	}

	/// <summary>
	/// t_id comes from the monster database: edition_type 0 uses t_id, and any other edition uses
	/// edi_t_id. is_large_size is true only when the database size is exactly 1. hc is taken from
	/// hc_before.
	/// </summary>
	public MonsterInitDesc(SIM_ReportBattleDetail.SIM_BattleMonster mns)
	{
		id = mns.id;
		hc = mns.hc_before;
		posmask = mns.posmask;
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(id);
		edition_type = mns.edition_type;
		if(edition_type == 0){
			t_id = monster.t_id;
		}else{
			t_id = monster.edi_t_id;
		}
		MonsterDataBase.Monster data = AppGlobal.GetMonster(id);
		card_direction 	= data.card_direction;
		card_move_type	= data.card_move_type;
		card_attack_type	= data.card_attack_type;
		variation		= data.variation;
		awake_lv 		= mns.lev_awake;
		is_large_size 	= (data.size == 1) ? true : false;

		show_type = ShowType.Normal;
	}
	/// <summary>
	/// Writes every field, including show_type, into dest; dest must already exist.
	/// </summary>
	public void Copy(MonsterInitDesc dest)
	{
		dest.id = id;
		dest.hc = hc;
		dest.posmask = posmask;
		dest.card_direction = card_direction;
		dest.card_move_type	= card_move_type;
		dest.card_attack_type	= card_attack_type;
		dest.variation = variation;
		dest.awake_lv = awake_lv;
		dest.is_large_size = is_large_size;
		dest.t_id = t_id;
		dest.edition_type = edition_type;
		dest.show_type = show_type;
	}
}

//! 味方・相手の戦闘陣形を管理するクラス
[AddComponentMenu("")]
public class AnimLogStageTeamScript : MonoBehaviour
{
	[HideInInspector] public GameObject	m_PrefabCommanderGroup;
	[HideInInspector] public GameObject m_PrefabMonsterGroupL;
	[HideInInspector] public GameObject m_PrefabMonsterGroupS;
	public GameObject	m_SlotCommander;
	/// <summary>
	/// GetPos indexes 0 through 5 here, so six small slots are expected.
	/// </summary>
	public GameObject[]	m_SlotMonsterS;
	/// <summary>
	/// GetLPosFromMask indexes 0 through 2, so three large slots are expected.
	/// </summary>
	public GameObject[]	m_SlotMonsterL;

	/// <summary>
	/// Holds only the most recently placed commander; each PlaceCommander call overwrites it.
	/// </summary>
	protected AnimLogGroupCommanderScript	m_Commander;
	protected List <AnimLogGroupMonsterScript>	m_Monsters = new List<AnimLogGroupMonsterScript>();

	/// <summary>
	/// Monsters that are null, have id 0, or have non-positive hc_before are not placed.
	/// </summary>
	bool IsPlaceMonster(SIM_ReportBattleDetail.SIM_BattleMonster mns)
	{
		if (mns == null) return false;
		if (mns.id == 0) return false;
		if (mns.hc_before <= 0) return false;
		return true;
	}
	bool IsPlaceCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd)
	{
		if (cmd == null) return false;
		if (cmd.id == 0) return false;
		return true;
	}

	void Awake()
	{
		m_PrefabCommanderGroup	= ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/CommanderGroup", typeof(GameObject)) as GameObject;
		m_PrefabMonsterGroupL	= ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/MonsterGroupL", typeof(GameObject)) as GameObject;
		m_PrefabMonsterGroupS	= ResourceManager.Load("SIM/AnimationLog/Prefabs/Soft/Group/MonsterGroupS", typeof(GameObject)) as GameObject;
	}

	/// <summary>
	/// Each group's Clear runs before its object is destroyed, and the list is emptied so a later
	/// Init starts from an empty formation.
	/// </summary>
	public void Clear()
	{
		if ( m_Commander )
		{
			m_Commander.Clear();
			Object.Destroy(m_Commander.gameObject);
			m_Commander = null;
		}

		foreach(var g in m_Monsters)
		{
			g.Clear();
			Object.Destroy(g.gameObject);
		}
		m_Monsters.Clear();
	}

	/// <summary>
	/// Slots 0 to 5 are placed in order and the commander last; empty or invalid slots are simply
	/// skipped.
	/// </summary>
	public void Init(SIM_ReportBattleDetail detail, int UnitCount, bool AttackSide)
	{
		if ( AttackSide )
		{
			if(IsPlaceMonster(detail.mons_a0)) Place(new MonsterInitDesc(detail.mons_a0), UnitCount);
			if(IsPlaceMonster(detail.mons_a1)) Place(new MonsterInitDesc(detail.mons_a1), UnitCount);
			if(IsPlaceMonster(detail.mons_a2)) Place(new MonsterInitDesc(detail.mons_a2), UnitCount);
			if(IsPlaceMonster(detail.mons_a3)) Place(new MonsterInitDesc(detail.mons_a3), UnitCount);
			if(IsPlaceMonster(detail.mons_a4)) Place(new MonsterInitDesc(detail.mons_a4), UnitCount);
			if(IsPlaceMonster(detail.mons_a5)) Place(new MonsterInitDesc(detail.mons_a5), UnitCount);
			if(IsPlaceCommander(detail.comm_a)) PlaceCommander(detail.comm_a, m_SlotCommander);
		}
		else
		{
			if(IsPlaceMonster(detail.mons_d0)) Place(new MonsterInitDesc(detail.mons_d0), UnitCount);
			if(IsPlaceMonster(detail.mons_d1)) Place(new MonsterInitDesc(detail.mons_d1), UnitCount);
			if(IsPlaceMonster(detail.mons_d2)) Place(new MonsterInitDesc(detail.mons_d2), UnitCount);
			if(IsPlaceMonster(detail.mons_d3)) Place(new MonsterInitDesc(detail.mons_d3), UnitCount);
			if(IsPlaceMonster(detail.mons_d4)) Place(new MonsterInitDesc(detail.mons_d4), UnitCount);
			if(IsPlaceMonster(detail.mons_d5)) Place(new MonsterInitDesc(detail.mons_d5), UnitCount);
			if(IsPlaceCommander(detail.comm_d)) PlaceCommander(detail.comm_d, m_SlotCommander);
		}
	}

	//! モンスターリストから配置
	public void Init(AnimLogViewerMonsterScript[] monsters, int UnitCount, bool AttackSide)
	{
		// Entries with m_ID of 0 or less are skipped. An entry is placed only when its side
		// matches this team, so entries with any other side value appear on neither team.
		for(int i = 0; i < monsters.Length; ++i)
		{
			if ( monsters[i].m_ID <= 0 ) continue;
			MonsterInitDesc desc = monsters[i].InitDesc();

			desc.card_move_type	= monsters[i].CardMoveType;
			desc.card_attack_type	= monsters[i].CardAttackType;
			desc.edition_type = monsters[i].m_Edition;
			
			if ( monsters[i].m_Side == BTL_SIDE_KIND.ATTACK && AttackSide )
			{
				Place(desc, UnitCount);
			}else if ( monsters[i].m_Side == BTL_SIDE_KIND.DEFENSE && !AttackSide )
			{
				Place(desc, UnitCount);
			}
		}
	}

	//! 司令官リストから配置
	public void Init(AnimLogViewerCommanderScript[] commanders, bool AttackSide)
	{
		for(int i = 0; i < commanders.Length; ++i)
		{
			if ( commanders[i].m_ID <= 0 ) continue;
			if ( commanders[i].m_Side == BTL_SIDE_KIND.ATTACK && AttackSide )
			{
				PlaceCommander(commanders[i].Sim(), m_SlotCommander);
			}else if ( commanders[i].m_Side == BTL_SIDE_KIND.DEFENSE && !AttackSide )
			{
				PlaceCommander(commanders[i].Sim(), m_SlotCommander);
			}
		}
	}

	void Place(MonsterInitDesc mns, int UnitCount)
	{
		if ( CheckLSize(mns.posmask) )
		{
			GameObject L = GetLPosFromMask(mns.posmask);
			PlaceMonsterL(mns, UnitCount, L);
		}
		else
		{
			GameObject S = GetPosFromMask(mns.posmask);
			PlaceMonsterS(mns, UnitCount, S);
		}
	}

	/// <summary>
	/// Counts set bits among bits 0 to 5 only. For example, mask 3 has two bits and is large, while
	/// mask 4 has one bit and is small.
	/// </summary>
	bool CheckLSize(int posmask)
	{
		int	num = 0;
		for(int i = 0; i < 6; ++i)
		{
			if ( (posmask & (1 << i)) != 0 ) num++;
		}
		return num > 1;
	}

	/// <summary>
	/// Uses the lowest set bit. For example, mask 12 gives bit 4, which is slot 2. A mask with none
	/// of the six bits set falls through to GetPos(0), which returns slot 0.
	/// </summary>
	GameObject GetPosFromMask(int posmask)
	{
		for(int i = 0; i < 6; ++i)
		{
			int bit = posmask & (1 <<i);
			if ( bit != 0 ) return GetPos(bit);
		}
		return GetPos(0);
	}

	GameObject GetPos(int bit)
	{
		switch(bit)
		{
		  case 1:	return m_SlotMonsterS[0];
		  case 2:	return m_SlotMonsterS[1];
		  case 4:	return m_SlotMonsterS[2];
		  case 8:	return m_SlotMonsterS[3];
		  case 16:	return m_SlotMonsterS[4];
		  case 32:	return m_SlotMonsterS[5];
		}
		return m_SlotMonsterS[0];
	}

	/// <summary>
	/// Tests bits 0, 1 and 2 in that order. For example, mask 6 gives large slot 1, and mask 24
	/// matches none of them and falls back to large slot 0.
	/// </summary>
	GameObject GetLPosFromMask(int posmask)
	{
		if ( (posmask & 1) != 0) return m_SlotMonsterL[0];
		if ( (posmask & 2) != 0) return m_SlotMonsterL[1];
		if ( (posmask & 4) != 0) return m_SlotMonsterL[2];
		return m_SlotMonsterL[0];
	}

	/// <summary>
	/// If the instantiated object lacks the commander component, m_Commander is set to null.
	/// </summary>
	void PlaceCommander(SIM_ReportBattleDetail.SIM_BattleCommander cmd, GameObject parent)
	{
		GameObject obj = Object.Instantiate(m_PrefabCommanderGroup) as GameObject;
		if ( obj )
		{
			SceneManager.AppendSceneRoot(obj);
			m_Commander = obj.GetComponent<AnimLogGroupCommanderScript>();
			if ( m_Commander )
			{
				m_Commander.Init(cmd, parent);
			}
		}
	}

	/// <summary>
	/// The group is tracked in m_Monsters only when its component is found.
	/// </summary>
	void PlaceMonsterL(MonsterInitDesc mns, int UnitCount, GameObject parent)
	{
		GameObject obj = Object.Instantiate(m_PrefabMonsterGroupL) as GameObject;
		if ( obj )
		{
			SceneManager.AppendSceneRoot(obj);
			AnimLogGroupMonsterScript g = obj.GetComponent<AnimLogGroupMonsterScript>();
			if ( g )
			{
				g.Init(mns, UnitCount, parent);
				m_Monsters.Add(g);
			}
		}
	}

	void PlaceMonsterS(MonsterInitDesc mns, int UnitCount, GameObject parent)
	{
		GameObject obj = Object.Instantiate(m_PrefabMonsterGroupS) as GameObject;
		if ( obj )
		{
			SceneManager.AppendSceneRoot(obj);
			AnimLogGroupMonsterScript g = obj.GetComponent<AnimLogGroupMonsterScript>();
			if ( g )
			{
				g.Init(mns, UnitCount, parent);
				m_Monsters.Add(g);
			}
		}
	}

	/// <summary>
	/// Returns the first group whose Equal accepts the mask, or null when none does.
	/// </summary>
	public AnimLogGroupMonsterScript GetGroup(int posmask)
	{
		return m_Monsters.Find(rep => {return rep.Equal(posmask);});
	}

	public AnimLogGroupCommanderScript GetCommander()
	{
		return m_Commander;
	}

	/// <summary>
	/// Uses the same large/small slot choice as Place, so it returns the slot a group with this
	/// mask was parented to.
	/// </summary>
	public GameObject GetPoint(int posmask)
	{
		if ( CheckLSize(posmask) )
		{
			return GetLPosFromMask(posmask);
		}
		else
		{
			return GetPosFromMask(posmask);
		}
	}

	/// <summary>
	/// Averages the world positions of the small slot for each set bit. For example, mask 3 gives
	/// the midpoint of slots 0 and 1. Null slots are skipped, and with no usable bits the result is
	/// Vector3.zero.
	/// </summary>
	public Vector3 GetPosition(int posmask)
	{
		Vector3	pos = Vector3.zero;
		int		num = 0;
		
		for (int i = 0; i < 6; ++i)
		{
			int bit = posmask & (1 <<i);
			if ( bit != 0 ) {
				GameObject p = GetPos(bit);
				if ( p ) {
					pos += p.transform.position;
					num++;
				}
			}
		}
		if ( num != 0 ) pos /= (float)num;
		return pos;
	}

	public void ApplyPlaybackRate(float rate)
	{
		if (m_Commander != null) m_Commander.ApplyPlaybackRate(rate);
		for(int i = 0; i < m_Monsters.Count; ++i)
		{
			m_Monsters[i].ApplyPlaybackRate(rate);
		}
	}

	/// <summary>
	/// The parent is the slot for the lowest set bit of pos, while the prefab size follows the
	/// source group's IsLSize. Returns null if instantiation or the component lookup fails.
	/// </summary>
	public AnimLogGroupMonsterScript AddDecoy(AnimLogGroupMonsterScript mns, int pos, int num)
	{
		GameObject parent = GetPosFromMask(pos);
		GameObject prefab = mns.IsLSize() ? m_PrefabMonsterGroupL : m_PrefabMonsterGroupS;

		GameObject obj = Object.Instantiate(prefab) as GameObject;
		if ( obj )
		{
			SceneManager.AppendSceneRoot(obj);
			AnimLogGroupMonsterScript g = obj.GetComponent<AnimLogGroupMonsterScript>();
			if ( g )
			{
				g.InitAsDecoy(mns, pos, parent, num);
				m_Monsters.Add(g);
				return g;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes and destroys whichever group GetGroup finds first for this mask; nothing happens
	/// when none matches.
	/// </summary>
	public void DelDecoy(int pos)
	{
		AnimLogGroupMonsterScript mns = GetGroup(pos);
		if ( mns != null )
		{
			m_Monsters.Remove(mns);
			Object.Destroy(mns.gameObject);
		}
	}

	/// <summary>
	/// Same creation path as AddDecoy, but the group is initialised with InitAsAlter and takes no
	/// count.
	/// </summary>
	public AnimLogGroupMonsterScript AddAlter(AnimLogGroupMonsterScript mns, int pos)
	{
		GameObject parent = GetPosFromMask(pos);
		GameObject prefab = mns.IsLSize() ? m_PrefabMonsterGroupL : m_PrefabMonsterGroupS;

		GameObject obj = Object.Instantiate(prefab) as GameObject;
		if ( obj )
		{
			SceneManager.AppendSceneRoot(obj);
			AnimLogGroupMonsterScript g = obj.GetComponent<AnimLogGroupMonsterScript>();
			if ( g )
			{
				g.InitAsAlter(mns, pos, parent);
				m_Monsters.Add(g);
				return g;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes and destroys the first group matching the mask, as DelDecoy does.
	/// </summary>
	public void DelAlter(int pos)
	{
		AnimLogGroupMonsterScript mns = GetGroup(pos);
		if ( mns != null )
		{
			m_Monsters.Remove(mns);
			Object.Destroy(mns.gameObject);
		}
	}

}
