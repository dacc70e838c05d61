/*
 * Describes one monster placed in the viewer and converts its inspector settings into the values
 * other code takes: numeric card move and attack types, a SIM_BattleMonster, a MonsterInitDesc and
 * an AnimLog.Character. Its position becomes a bit mask over six slots, and the column values
 * cover a front and a back slot together.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerMonsterScript : MonoBehaviour
{
	public enum Move_Type
	{
		Walk,
		Fly
	}

	/// <summary>
	/// The first six values are single slots; Left, Center and Right are columns spanning front and
	/// back.
	/// </summary>
	public enum Position
	{
		FrontLeft,
		FrontCenter,
		FrontRight,
		BackLeft,
		BackCenter,
		BackRight,
		Left,
		Center,
		Right
	}

	public enum AttackType
	{
		Slash,
		Blow,
		Pierce,
		Bite,
		Arrow,
		Magic,
		MagicDistance,
		Flame,
		FlameDistance,
		Ice,
		IceDistance,
		Rock,
		RockDistance,
		Wind,
		WindDistance
	}

	public int m_ID;

	public string m_MonsterName;

	public AnimLogViewerMonsterScript.Move_Type m_MoveType;

	public Report.BTL_SIDE_KIND m_Side;

	public AnimLogViewerMonsterScript.Position m_Position;

	public AnimLogViewerMonsterScript.AttackType m_AttackType;

	public int m_Edition;

	/// <summary>
	/// Becomes hc_before in Sim and feeds the viewer's unit count.
	/// </summary>
	public int m_HC = 100;

	/// <summary>
	/// Walk gives 0 and any other move type gives 1.
	/// </summary>
	public int CardMoveType
	{
		get
		{
			if (this.m_MoveType == AnimLogViewerMonsterScript.Move_Type.Walk)
			{
				return 0;
			}
			return 1;
		}
	}

	public int CardAttackType
	{
		get
		{
			return this.GetCardAttackType(this.m_AttackType);
		}
	}

	/// <summary>
	/// Each attack type maps to its declaration order, 0 to 14; a value outside the enum falls to 0
	/// through the default branch.
	/// </summary>
	private int GetCardAttackType(AnimLogViewerMonsterScript.AttackType type)
	{
		switch (type)
		{
		case AnimLogViewerMonsterScript.AttackType.Slash:
		default:
			return 0;
		case AnimLogViewerMonsterScript.AttackType.Blow:
			return 1;
		case AnimLogViewerMonsterScript.AttackType.Pierce:
			return 2;
		case AnimLogViewerMonsterScript.AttackType.Bite:
			return 3;
		case AnimLogViewerMonsterScript.AttackType.Arrow:
			return 4;
		case AnimLogViewerMonsterScript.AttackType.Magic:
			return 5;
		case AnimLogViewerMonsterScript.AttackType.MagicDistance:
			return 6;
		case AnimLogViewerMonsterScript.AttackType.Flame:
			return 7;
		case AnimLogViewerMonsterScript.AttackType.FlameDistance:
			return 8;
		case AnimLogViewerMonsterScript.AttackType.Ice:
			return 9;
		case AnimLogViewerMonsterScript.AttackType.IceDistance:
			return 10;
		case AnimLogViewerMonsterScript.AttackType.Rock:
			return 11;
		case AnimLogViewerMonsterScript.AttackType.RockDistance:
			return 12;
		case AnimLogViewerMonsterScript.AttackType.Wind:
			return 13;
		case AnimLogViewerMonsterScript.AttackType.WindDistance:
			return 14;
		}
	}

	/// <summary>
	/// Front slots are bits 1, 2 and 4 and back slots are 8, 16 and 32; a column is front plus
	/// back: Left 1 + 8 = 9, Center 2 + 16 = 18, Right 4 + 32 = 36. An undefined value gives 0.
	/// </summary>
	private int PositionToMask(AnimLogViewerMonsterScript.Position pos)
	{
		int result = 0;
		switch (pos)
		{
		case AnimLogViewerMonsterScript.Position.FrontLeft:
			result = 1;
			break;
		case AnimLogViewerMonsterScript.Position.FrontCenter:
			result = 2;
			break;
		case AnimLogViewerMonsterScript.Position.FrontRight:
			result = 4;
			break;
		case AnimLogViewerMonsterScript.Position.BackLeft:
			result = 8;
			break;
		case AnimLogViewerMonsterScript.Position.BackCenter:
			result = 16;
			break;
		case AnimLogViewerMonsterScript.Position.BackRight:
			result = 32;
			break;
		case AnimLogViewerMonsterScript.Position.Left:
			result = 9;
			break;
		case AnimLogViewerMonsterScript.Position.Center:
			result = 18;
			break;
		case AnimLogViewerMonsterScript.Position.Right:
			result = 36;
			break;
		}
		return result;
	}

	/// <summary>
	/// Only id, hc_before, edition_type and posmask come from this monster; hc_after, levels and
	/// stamina are zero.
	/// </summary>
	protected SIM_ReportBattleDetail.SIM_BattleMonster Sim()
	{
		SIM_ReportBattleDetail.SIM_BattleMonster sIM_BattleMonster = new SIM_ReportBattleDetail.SIM_BattleMonster();
		sIM_BattleMonster.id = this.m_ID;
		sIM_BattleMonster.hc_before = this.m_HC;
		sIM_BattleMonster.hc_after = 0;
		sIM_BattleMonster.lev_before = 0;
		sIM_BattleMonster.lev_after = 0;
		sIM_BattleMonster.stamina = 0;
		sIM_BattleMonster.edition_type = this.m_Edition;
		sIM_BattleMonster.posmask = this.PositionToMask(this.m_Position);
		return sIM_BattleMonster;
	}

	/// <summary>
	/// Wraps the Sim record and sets t_id to the same m_ID.
	/// </summary>
	public MonsterInitDesc InitDesc()
	{
		return new MonsterInitDesc(this.Sim())
		{
			t_id = this.m_ID
		};
	}

	/// <summary>
	/// m_Pos uses the same mask as posmask in Sim, so both views place the monster in the same
	/// slots.
	/// </summary>
	public AnimLog.Character Character()
	{
		return new AnimLog.Character
		{
			m_ID = this.m_ID,
			m_Side = this.m_Side,
			m_Pos = this.PositionToMask(this.m_Position),
			m_Name = this.m_MonsterName
		};
	}
}
