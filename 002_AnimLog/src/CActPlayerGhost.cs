/*
 * Drives a CActPlayer subclass once per frame. Exec first applies status changes and enchantments,
 * then checks m_st_change_time flags 1, 2 and 3 in that priority order, and only the first set
 * flag's branch runs. With no flag set, the normal branch runs AI, movement and attack unless
 * force_move_lock is set. It then always runs damage, model, motion state, SP, skill, charge and
 * guard. CalcTgtPosRange is a geometry helper that places a point a given distance back from a
 * target.
 */
using UnityEngine;

public class CActPlayerGhost : CActPlayer
{
	public CActPlayerGhost( int idx ) : base( idx )
	{
		m_index	= idx;
	}

	// 実行(要:一つの時間に１回走らせること)
	public override void Exec( bool force_move_lock )
	{
		// The motion state is looked up once, before any branch, from the current m_motion_state.
		// The death and summon branches read its next_state after their motion ends.
		ActMotionPlayerState	motion_state = GetActMotionPlayerState((ACT_MOTION_PL_STATE)m_motion_state);
		FORCE_LOCK				lock_state = FORCE_LOCK.OFF;

		// ステータス変化の実行
		ExeStatusChange( );

		// This call and the status change above run on every frame, whichever branch follows.
		ExeEnchant();

		// HP0の時の処理：動けない
		if( m_st_change_time[ 1 ] )
		{
			// 今何のモーションをやっていても、強制的に被ダメージのモーションに移行
			ExecDamage();

			// 移動処理の実行：動けない
			ExecManiMove( m_mani_move, FORCE_LOCK.STOP );

			// モデルの実行：動けない
			ExecModel( FORCE_LOCK.STOP );
		}
		// 死亡時の処理：動けない
		else if( m_st_change_time[ 2 ] )
		{
			// 移動処理の実行：ロック解除
			ExecManiMove( m_mani_move, lock_state );

			// モデルの実行：ロック解除
			ExecModel( lock_state );

			// ダメージ処理の実行：ロック解除
			ExecDamage( );

			// 死亡終了後のアニメーション対応
			if( m_model.IsMotionEnd() ){
				// next_state is indexed by the player's job. NONE means keep the current motion.
				ACT_MOTION_PL_STATE state = motion_state.next_state[ m_job ];

				// 死亡後変更後のアニメ指定があれば変更
				if( state != ACT_MOTION_PL_STATE.NONE ){
					// Only fires on a frame where IsMotionEnd reports true.
					SetForceActMotionState( state );
				}
			}
		}
		// 召喚時の処理：動けない
		else if( m_st_change_time[ 3 ] )
		{
			// 移動処理の実行：ロック解除
			ExecManiMove( m_mani_move, lock_state );

			// モデルの実行：ロック解除
			ExecModel( lock_state );

			// ダメージ処理の実行：ロック解除
			ExecDamage( );

			// 出現終了後のアニメーション対応
			if( m_model.IsMotionEnd() ){
				// Same follow-up rule as the death branch, applied when the appear motion has
				// finished.
				ACT_MOTION_PL_STATE state = motion_state.next_state[ m_job ];

				// 出現後変更後のアニメ指定があれば変更
				if( state != ACT_MOTION_PL_STATE.NONE ){
					SetForceActMotionState( state );
				}
			}
		}
		// 通常行動１：動ける
		else
		{
			// When force_move_lock is true, AI, movement and attack are skipped. Damage, model and
			// the remaining updates below still run.
			if( force_move_lock == false ){

				// 思考の実行(移動・攻撃処理は次のフレーム処理です)		
				ExecCalcAi();

				// 移動処理の実行
				ExecManiMove( m_mani_move, FORCE_LOCK.OFF  );

				// 攻撃処理の実行
				ExecManiAttack( m_mani_attack );
			}

			// ダメージ処理の実行
			ExecDamage( );

			// モデルの実行
			ExecModel( FORCE_LOCK.OFF );

			// モーションステートの実行(※基本何をやっててもこれが実行される)
			ExeMotionState();

			// SPウエイト処理の実行
			ExeSP( );

			// スキル処理の実行
			ExeSkill();

			// チャージ処理の実行
			ExecCharge();

			// ガード処理の実行

			ExecGuard();

		}
	}

	public void	ExecCalcAi()
	{
	}
	
	public void	ExecAiThink()
	{
	}

	public void	ExecAiMove( ref ActManipulateMove p_mani_move )
	{
	}

	public void	ExecAiAttack( ref ActManipulateAttack p_mani_attack )
	{
	}

	/// <summary>
	/// Takes the XZ offset from start_pos to end_pos and gets an angle for it from ActDef.ActATan2.
	/// It then steps back from end_pos by range along that angle. The result keeps end_pos.y, and
	/// start_pos.y is ignored.
	/// </summary>
	public Vector3 CalcTgtPosRange( Vector3 start_pos,Vector3 end_pos, float range )
	{
		Vector3	ret;

		float	ang_x	= end_pos.x - start_pos.x;
		float	ang_z	= end_pos.z - start_pos.z;
		float	dist	= range;

		float	target_ang	= ActDef.ActATan2( ang_x,ang_z );
		float	ang_sin		= ActDef.ActSin( target_ang );
		float	ang_cos		= ActDef.ActCos( target_ang );

		ret.x	= end_pos.x - ang_cos * dist;
		ret.y	= end_pos.y;
		ret.z	= end_pos.z - ang_sin * dist;

		return	ret;
	}

	// 狙うべきターゲットを落とす
	public int CalcTgtEnemyIdx( )
	{
		int	enemy_idx = -1;

		return	enemy_idx;
	}

	// 誰が一番弱いか?
	public ACT_AI_HP	CheckHpAttack()
	{
		ACT_AI_HP	ret	= ACT_AI_HP.OK;

		return	ret;
	}

	// 相手と自分の距離判定
	public ACT_AI_KYORI_TYPE CalcAiThinkKyori( Vector3 tgt_pos,Vector3 my_pos )
	{
		ACT_AI_KYORI_TYPE	ret = ACT_AI_KYORI_TYPE.LONG;

		return	ret;
	}

	// 今自分が攻撃をかけるべきターゲットの決定
	// ※思考を抜けて、移動をする前の処理なので、モードはまだ決まってない
	public int CalcThinkTargetEnemy( ACT_AI_TGT_TYPE tgt_type )
	{
		int		enemy_idx = m_tgt_enemy_id;

		return	enemy_idx;
	}
}
