/*
 * Turns the commands recorded by the CutBuilder Push methods into script actions for one actor's
 * turn. PushSkill and PushCommand add the actor's opening flash or commander cut-in. Build then
 * plays trap triggers first and the skill effect next. After that it replays the recorded commands
 * in order, and after a 1.2-second pause it plays skill withdrawals and deaths. Every step appends
 * to the shared m_CurrentCut action list, so the call order sets the playback order.
 */
using UnityEngine;
using AnimLog;

namespace AnimLog {
/// <summary>
/// カットインビルダー　クラス
/// </summary>
public class CutBuilder_CutIn : CutBuilder {
	protected Character		m_CurrentActor;			///< 現在行動中のキャラクター

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">攻撃種類</param>
	/// <param name="cut">カット</param>
	/// <param name="color">色</param>
	public CutBuilder_CutIn( int attack_type , Script.Cut cut , Color color , Character actor ) : base( attack_type , cut , color ) {
		m_CurrentActor = actor;	
	}

	/// <summary>
	/// スキル発動を自力から行う構文
	/// </summary>
	/// <param name="skillid"></param>
	public void PushSkill( int skillid ) {
		// フラッシュ
		Script.ActorFlash flash = new Script.ActorFlash();
		// The flash is placed by the actor's side and position, and the wait lets it finish before
		// the skill text starts.
		m_CurrentCut.m_Actions.Add(flash);
		flash.m_Who.m_Side = m_CurrentActor.m_Side;
		flash.m_Who.m_Pos = m_CurrentActor.m_Pos;
		PushWait();
		PushParagraph();
		string message = MLTable.GetString( 3375 );
		message = message.Replace( "[MONSTER_01]" , m_CurrentActor.GetName() );
		message = message.Replace( "[SKILL_01]" , Report.GetSkillName( skillid ) );
		PushMessage(message);
		// The indent places the lines pushed after the skill line under it, before the cut-in
		// plays.
		PushIndent();
		// カットイン
		Script.CutIn_Monster cutin = new Script.CutIn_Monster();
		m_CurrentCut.m_Actions.Add(cutin);
		cutin.m_Who.m_Side = m_CurrentActor.m_Side;
		cutin.m_Who.m_Pos = m_CurrentActor.m_Pos;
		cutin.m_SkillID = skillid;
		PushWait();
	}

	/// <summary>
	/// 指揮を自動から行う構文
	/// </summary>
	/// <param name="commandid"></param>
	public void PushCommand( int commandid ) {
		PushParagraph();
			string message = MLTable.GetString( 3373 );
			message = message.Replace( "[COMMANDER_01]" , m_CurrentActor.GetName() );
			message = message.Replace( "[COMMAND_01]" , Report.GetCommanderCommand( commandid ) );
			PushMessage(message);
		PushIndent();
		// 指揮者の指揮
		Script.CutIn_Commander commander = new Script.CutIn_Commander();
		m_CurrentCut.m_Actions.Add(commander);
		// The commander cut-in is keyed only by side and command ID; the actor's position is not
		// used.
		commander.m_Side = m_CurrentActor.m_Side;
		commander.m_CommandID = commandid;
		PushWait();
	}
	
	/// <summary>
	/// ダメージを自動で組む
	/// </summary>
	/// <param name="dam">ダメージ情報</param>
	/// <param name="normal">通常ダメージか</param>
	public void BuildDamage( BaseDamage dam , bool normal ) {
		// ダメージ発生
		Script.DamageHit hit = new Script.DamageHit();
		m_CurrentCut.m_Actions.Add(hit);
		hit.m_Who.m_Side = dam.m_Mns.m_Side;
		hit.m_Who.m_Pos = dam.m_Mns.m_Pos;
		hit.m_Type = dam.m_Type;
		hit.m_Rate = dam.m_DamageRate;
		if( normal ) {
			string message = MLTable.GetString( 3376 );
			message = message.Replace( "[MONSTER_01]" , dam.m_Mns.GetName() );
			message = message.Replace( "[VALUE_01]" , dam.m_Damage.ToString() );
			// The hit count goes into the second string slot, so a hit count of 3 is shown as
			// "(3)" beside the damage text.
			string hc = string.Format( "({0})" , dam.m_HC );
			PushMessage(message,hc);
		}
		else {
			string message = MLTable.GetString( 3377 );
			message = message.Replace( "[MONSTER_01]" , dam.m_Mns.GetName() );
			message = message.Replace( "[VALUE_01]" , dam.m_Damage.ToString() );
			string hc = string.Format( "({0})" , dam.m_HC );
			PushMessage(message,hc);
		}
		// ダメージリアクションアナウンス
		Script.DamageReaction reaction = new Script.DamageReaction();
		m_CurrentCut.m_Actions.Add(reaction);
		reaction.m_Who.m_Side = dam.m_Mns.m_Side;
		reaction.m_Who.m_Pos = dam.m_Mns.m_Pos;
		reaction.m_Damage = dam.m_Damage;
		reaction.m_HC = dam.m_HC;
	}
	
	/// <summary>
	/// ビルドを行う
	/// </summary>
	public override void Build() {
		// カットを入れてみる
		PushWaitSecond( 0.25f );
		// This first pass handles only trap triggers, so they play before any damage. Each
		// BuildTrapExec call also adds its own wait.
		for( int i = 0 ; i < m_Commands.Count ; i ++ ) {
			BaseCmd cmd = m_Commands[i];
			if( cmd is TrapExec ) {
				TrapExec trap = cmd as TrapExec;
				BuildTrapExec( trap );
			}
		}
		// ダメージを数える
		if( m_Damages.Count >= 1 ) {
			BuildSkillEffect();
			PushWait();
		}
		// ダメージと回復を処理する
		for( int i = 0 ; i < m_Commands.Count ; i ++ ) {
			BaseCmd cmd = m_Commands[i];
			if( cmd is Damage ) {
				BuildDamage( cmd as Damage , true );
			}
			else if( cmd is RDamage ) {
				BuildDamage( cmd as RDamage , false );
			}
			else if( cmd is AnimLog.CutBuilder.Buffer ) {
				BuildBuffer( cmd as AnimLog.CutBuilder.Buffer );
			}
			else if( cmd is AnimLog.CutBuilder.Heal ) {
				Heal heal = cmd as Heal;
				BuildHeal( heal.m_Mns , heal.m_Recover );
			}
			else if( cmd is AnimLog.CutBuilder.Fail ) {
				Fail die = cmd as AnimLog.CutBuilder.Fail;
				BuildFail( die.m_Mns );
			}
			else if( cmd is AnimLog.CutBuilder.Message ) {
				Message message = cmd as AnimLog.CutBuilder.Message;
				PushMessage(message.message);
			}
			else if( cmd is AnimLog.CutBuilder.Miss ) {
				Miss miss = cmd as AnimLog.CutBuilder.Miss;
				BuildMiss( miss.m_Mns );
			}
			else if( cmd is TrapSet ) {
				TrapSet trap = cmd as TrapSet;
				BuildTrapSet( trap );
			}
			else if( cmd is TrapDelete ) {
				TrapDelete trap = cmd as TrapDelete;
				BuildTrapDelete( trap );
			}
			else if( cmd is DecoySrc ) {
				DecoySrc decoy = cmd as DecoySrc;
				BuildDecoySrc( decoy );
			}
			else if( cmd is DecoySet ) {
				DecoySet decoy = cmd as DecoySet;
				BuildDecoySet( decoy );
			}
			else if( cmd is DecoyDel ) {
				DecoyDel decoy = cmd as DecoyDel;
				BuildDecoyDel( decoy );
			}
			else if( cmd is AlterSrc ) {
				AlterSrc alter = cmd as AlterSrc;
				BuildAlterSrc( alter );
			}
			else if( cmd is AlterSet ) {
				AlterSet alter = cmd as AlterSet;
				BuildAlterSet( alter );
			}
			else if( cmd is AlterDel ) {
				AlterDel alter = cmd as AlterDel;
				BuildAlterDel( alter );
			}
		}
		// The pause separates the turn's results from the withdrawals and deaths that follow.
		PushWaitSecond( 1.2f );
		// Each skill withdrawal comes before any death, and each list keeps its recorded order.
		for( int i = 0 ; i < m_WSKLBk.Count ; i ++ ) {
			BuildWSKLBk( m_WSKLBk[i].m_Mns );
		}
		for( int i = 0 ; i < m_Dies.Count ; i ++ ) {
			BuildDie( m_Dies[i].m_Mns );
		}
		// The final wait lets the last action finish before the cut ends.
		PushWait();
	}
}
}
