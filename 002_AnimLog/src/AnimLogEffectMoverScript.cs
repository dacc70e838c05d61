/*
 * Chooses a move clip from a battle effect type and hands its state to the base StartMove, which
 * fits the clip's path between pos and to.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectMoverScript : AnimLogObjectMoverScript {
	
	public void
	StartMove(
	int			type,		// 効果タイプ
	Vector3		pos,
	Vector3		to
	)
	{
		// 出てくる順番に注意
		AnimationState	AnimState;

		switch (type) {
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_BULLET_MAGIC:
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_BULLET_ARROW:
		// The default shares the magic and arrow case, so any unlisted type moves with
		// Effect_MoveArrow.
		default:
			AnimState = Anim["Effect_MoveArrow"];
			break;
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_FIRE:
			AnimState = Anim["Effect_MoveMagicBall"];
			break;
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_WORLD_FIRE:
			AnimState = Anim["Effect_MoveFlame"];
			break;
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_ICE:
			AnimState = Anim["Effect_MoveIce"];
			break;
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_WORLD_ICE:
			AnimState = Anim["Effect_MoveRock"];
			break;
		case (int)SIM_ReportBattleDetail.BTL_EFF.BTLEFF_THUNDER:
			AnimState = Anim["Effect_MoveWind"];
			break;
		}

		StartMove(AnimState, pos, to);
	}

}
