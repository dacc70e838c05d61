/*
 * Routes stage requests for a battle log animation to one of two team components by side: the
 * attack side goes to m_LTeam, and any other side value goes to m_RTeam. Clear and
 * ApplyPlaybackRate fan out to both teams and to m_Traps. The Init overloads pass true to the left
 * team and false to the right, so each team keeps only its own half of the shared input.
 * Position-based calls forward the position mask unchanged for the chosen team to resolve.
 */
using UnityEngine;
using static Report;

[AddComponentMenu("")]
public class AnimLogStageScript : MonoBehaviour
{
	public AnimLogStageTeamScript	m_LTeam;
	public AnimLogStageTeamScript	m_RTeam;
	public AnimLogTrapsScript		m_Traps;

	public void Clear()
	{
		m_LTeam.Clear();
		m_RTeam.Clear();
		m_Traps.Clear();
	}

	/// <summary>
	/// Both teams read the same detail record; the boolean tells each team which half (attack or
	/// defense fields) to place.
	/// </summary>
	public void Init(SIM_ReportBattleDetail detail, int UnitCount)
	{
		m_LTeam.Init(detail, UnitCount, true);
		m_RTeam.Init(detail, UnitCount, false);
	}

	public void Init(AnimLogViewerMonsterScript[] monsters, int UnitCount)
	{
		m_LTeam.Init(monsters, UnitCount, true);
		m_RTeam.Init(monsters, UnitCount, false);
	}
	public void Init(AnimLogViewerCommanderScript[] commanders)
	{
		m_LTeam.Init(commanders, true);
		m_RTeam.Init(commanders, false);
	}
	public AnimLogGroupMonsterScript GetGroup(AnimLog.StagePosition pos)
	{
		// Only ATTACK is tested, so DEFENSE and any other side value all resolve to the right
		// team.
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.GetGroup(pos.m_Pos);
		}
		else
		{
			return m_RTeam.GetGroup(pos.m_Pos);
		}
	}

	public GameObject GetPoint(AnimLog.StagePosition pos)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.GetPoint(pos.m_Pos);
		}
		else
		{
			return m_RTeam.GetPoint(pos.m_Pos);
		}
	}

	public Vector3 GetPosition(AnimLog.StagePosition pos)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.GetPosition(pos.m_Pos);
		}
		else
		{
			return m_RTeam.GetPosition(pos.m_Pos);
		}
	}

	public AnimLogGroupCommanderScript GetCommander(BTL_SIDE_KIND side)
	{
		if ( side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.GetCommander();
		}
		else
		{
			return m_RTeam.GetCommander();
		}
	}

	public void ApplyPlaybackRate(float rate)
	{
		m_LTeam.ApplyPlaybackRate(rate);
		m_RTeam.ApplyPlaybackRate(rate);
		m_Traps.ApplyPlaybackRate(rate);
	}

	/// <summary>
	/// Returns whatever the team returns, which is null when the new group could not be created.
	/// </summary>
	public AnimLogGroupMonsterScript AddDecoy(AnimLogGroupMonsterScript mns, AnimLog.StagePosition pos, int num)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.AddDecoy(mns, pos.m_Pos, num);
		}
		else
		{
			return m_RTeam.AddDecoy(mns, pos.m_Pos, num);
		}
	}

	public void DelDecoy(AnimLog.StagePosition pos)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			m_LTeam.DelDecoy(pos.m_Pos);
		}
		else
		{
			m_RTeam.DelDecoy(pos.m_Pos);
		}
	}

	public AnimLogGroupMonsterScript AddAlter(AnimLogGroupMonsterScript mns, AnimLog.StagePosition pos)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			return m_LTeam.AddAlter(mns, pos.m_Pos);
		}
		else
		{
			return m_RTeam.AddAlter(mns, pos.m_Pos);
		}
	}

	public void DelAlter(AnimLog.StagePosition pos)
	{
		if ( pos.m_Side == BTL_SIDE_KIND.ATTACK )
		{
			m_LTeam.DelAlter(pos.m_Pos);
		}
		else
		{
			m_RTeam.DelAlter(pos.m_Pos);
		}
	}


}
