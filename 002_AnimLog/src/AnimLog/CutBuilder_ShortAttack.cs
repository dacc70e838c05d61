/*
 * Turns the commands gathered for one short-range attack into timed actions on m_CurrentCut, in
 * three passes over the base class's m_Commands list. The first pass plays trap triggers. The
 * second plays the visible strike: a wind-up, then a hit on each target. The third writes the text
 * lines and reactions. After these, the actor moves back to its own slot, and skill-back and death
 * entries follow. AttackWhenIdle and TrapWhenIdle share m_bActStart, so each Build call emits at
 * most one wind-up.
 */
using System;
using System.Text;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	/** ショートアタックのカット構築クラス */
	public class CutBuilder_ShortAttack: CutBuilder
	{
		/// <summary>
		/// The acting character. Its side and slot are the start of the charge, and the place it
		/// returns to at the end of Build.
		/// </summary>
		protected Character m_CurrentActor;
		/// <summary>
		/// Set by the first wind-up in a Build call and reset when Build starts. While it is true,
		/// further wind-ups are skipped and the pause and skill effect after the strike pass are
		/// enabled.
		/// </summary>
		protected bool m_bActStart;
		/// <summary>
		/// Build picks the opening line by this value: 0 uses string 3374, and any other value uses
		/// 3546.
		/// </summary>
		protected int m_skillid;

		public CutBuilder_ShortAttack( int skillid, int attack_type, Script.Cut cut, Color color, Character actor ) : base( attack_type, cut, color )
		{
			m_CurrentActor = actor;
			m_skillid = skillid;
		}

		/// <summary>
		/// Emits a Charge from the actor toward mns at the given rate, then Attack_Blow with a 0.15
		/// s pause. It does nothing once m_bActStart is set, so of several targets only the first
		/// one that qualifies gets the wind-up.
		/// </summary>
		private void AttackWhenIdle( Character mns, float rate )
		{
			if ( m_bActStart ) return;

			// A command aimed at the actor's own side and slot does not start the wind-up. A later
			// command on another character in the same pass still can.
			if ( m_CurrentActor.m_Side == mns.m_Side && m_CurrentActor.m_Pos == mns.m_Pos ) return;

			m_bActStart = true;
		
			{
				Charge action = new Charge();
				m_CurrentCut.m_Actions.Add( action );
				action.m_Who.m_Side = m_CurrentActor.m_Side;
				action.m_Who.m_Pos  = m_CurrentActor.m_Pos;
				action.m_To.m_Side  = mns.m_Side;
				action.m_To.m_Pos   = mns.m_Pos;
				action.m_Rate		= rate;

				PushWait();
			}
			{
				Attack_Blow action = new Attack_Blow();
				m_CurrentCut.m_Actions.Add( action );
				action.m_Who.m_Side = m_CurrentActor.m_Side;
				action.m_Who.m_Pos  = m_CurrentActor.m_Pos;

				PushWaitSecond( 0.15f );
			}
		}

		/// <summary>
		/// Uses the same flag as AttackWhenIdle. A trap charge in the first pass therefore stops
		/// any attack wind-up later in the same Build.
		/// </summary>
		private void TrapWhenIdle()
		{
			if ( m_bActStart ) return;				
			
			m_bActStart = true;
			
			{
				Charge_Trap action = new Charge_Trap();
				m_CurrentCut.m_Actions.Add( action );
				action.m_Who.m_Side = m_CurrentActor.m_Side;
				action.m_Who.m_Pos  = m_CurrentActor.m_Pos;

				PushWait();
			}
		}

		/// <summary>
		/// First-pass part of a damage command: the wind-up if still pending, then a DamageHit on
		/// the target using the builder's attack type and the command's damage rate.
		/// </summary>
		public void BuildDamage_1( BaseDamage dam, bool normal )
		{
			AttackWhenIdle( dam.m_Mns, dam.m_DamageRate );

			{
				DamageHit action = new DamageHit();
				m_CurrentCut.m_Actions.Add( action );
				action.m_Who.m_Side = dam.m_Mns.m_Side;
				action.m_Who.m_Pos  = dam.m_Mns.m_Pos;
				action.m_Type		= m_AttackType;
				action.m_Rate		= dam.m_DamageRate;
			}
		}

		/// <summary>
		/// Text-pass part of a damage command. Build sends true for Damage and false for RDamage,
		/// which selects template 3376 or 3377. The info text is the HC value in parentheses; for
		/// example, m_HC 3 gives "(3)". A DamageReaction action follows.
		/// </summary>
		public void BuildDamage_2( BaseDamage dam, bool normal )
		{
			if ( normal )
			{
				string message = MLTable.GetString( 3376 );
				message = message.Replace( "[MONSTER_01]", dam.m_Mns.GetName() );
				message = message.Replace( "[VALUE_01]", dam.m_Damage.ToString() );

				string info = String.Format( "({0})", dam.m_HC );

				PushMessage( message, info );
			}
			else
			{
				string message = MLTable.GetString( 3377 );
				message = message.Replace( "[MONSTER_01]", dam.m_Mns.GetName() );
				message = message.Replace( "[VALUE_01]", dam.m_Damage.ToString() );

				string info = String.Format( "({0})", dam.m_HC );

				PushMessage( message, info );
			}

			{
				DamageReaction action = new DamageReaction();
				m_CurrentCut.m_Actions.Add( action );
				action.m_Who.m_Side = dam.m_Mns.m_Side;
				action.m_Who.m_Pos  = dam.m_Mns.m_Pos;
				action.m_Damage		= dam.m_Damage;
				action.m_HC			= dam.m_HC;
			}
		}

		/// <summary>
		/// Buffers of kind IN are built here, during the strike pass. BuildBuffer_2 builds every
		/// other kind, so each buffer is built in exactly one of the two passes.
		/// </summary>
		public void BuildBuffer_1( Buffer buff )
		{
			AttackWhenIdle( buff.m_Mns, 1.0f );

			if ( buff.m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.IN)
			{
				base.BuildBuffer( buff );
			}
		}

		public void BuildBuffer_2( Buffer buff )
		{
			if ( buff.m_Data.m_Kind != Report.BTL_BUF_ACT_KIND.IN)
			{
				base.BuildBuffer( buff );
			}
		}

		/// <summary>
		/// For heal, fail and miss, the first pass only triggers the wind-up toward the target. The
		/// matching _2 method builds the actual result in the text pass.
		/// </summary>
		public void BuildHeal_1( Character mns, int recover )
		{
			AttackWhenIdle( mns, 1.0f );
		}

		public void BuildHeal_2( Character mns, int recover )
		{
			base.BuildHeal( mns, recover );
		}

		public void BuildFail_1( Character mns )
		{
			AttackWhenIdle( mns, 1.0f );
		}

		public void BuildFail_2( Character mns )
		{
			base.BuildFail( mns );
		}

		public void BuildMiss_1( Character mns )
		{
			AttackWhenIdle( mns, 1.0f );
		}

		public void BuildMiss_2( Character mns )
		{
			BuildMiss( mns );
		}

		/// <summary>
		/// Keeps this order: opening message and indent, trap triggers, visual strike, optional
		/// skill effect, text and reactions, return move, skill-back, then deaths. The strike is
		/// therefore shown before any hit or defeat message is written.
		/// </summary>
		public override void Build()
		{
			PushParagraph();

			if ( m_skillid == 0 )
			{
				string message = MLTable.GetString( 3374 );
				message = message.Replace( "[MONSTER_01]", m_CurrentActor.GetName() );

				PushMessage( message );
			}
			else
			{
				string message = MLTable.GetString( 3546 );
				message = message.Replace( "[MONSTER_01]", m_CurrentActor.GetName() );

				PushMessage( message );
			}
			PushIndent();

			// Reset so this Build decides the wind-up afresh.
			m_bActStart = false;

			for ( int i = 0; i < m_Commands.Count; i ++ )
			{
				BaseCmd cmd = m_Commands[i];

				if ( cmd is TrapExec )
				{
					TrapWhenIdle();
					TrapExec trap_exec = cmd as TrapExec;
					BuildTrapExec( trap_exec );
				}
			}

			//メインメッセージを表示してからやられメッセージ
			for ( int i = 0; i < m_Commands.Count; i ++ )
			{
				BaseCmd cmd = m_Commands[i];
				
				if ( cmd is Damage )
				{
					BuildDamage_1( cmd as Damage, true );
				}
				else if ( cmd is RDamage )
				{
					BuildDamage_1( cmd as RDamage, false );
				}
				else if ( cmd is Buffer )
				{
					BuildBuffer_1( cmd as Buffer );
				}
				else if ( cmd is Heal )
				{
					Heal heal = cmd as Heal;
					BuildHeal_1( heal.m_Mns, heal.m_Recover );
				}
					else if ( cmd is Fail )
				{
					Fail fail = cmd as Fail;
					BuildFail_1( fail.m_Mns );
				}
				else if ( cmd is Miss )
				{
					Miss miss = cmd as Miss;
					BuildMiss_1( miss.m_Mns );
				}				
				else if ( cmd is TrapSet )
				{
					TrapSet trap = cmd as TrapSet;
					BuildTrapSet( trap );
				}
				else if ( cmd is TrapDelete )
				{
					TrapDelete trap = cmd as TrapDelete;
					BuildTrapDelete( trap );
				}
			}
			
			// Runs only if some command produced a wind-up. The skill effect is added only when
			// m_Damages holds two or more entries.
			if ( m_bActStart )
			{
				PushWaitSecond( 0.2f );

				if( m_Damages.Count >= 2 ) 
				{
					BuildSkillEffect();
				}

				PushWaitSecond( 0.1f );
			}
			// Message, decoy and alter commands are handled only in this pass. Trap set and delete
			// are handled only in the previous one.
			for ( int i = 0; i < m_Commands.Count; i ++ )
			{
				BaseCmd cmd = m_Commands[i];
				
				if ( cmd is Damage )
				{
					BuildDamage_2( cmd as Damage, true );
				}
				else if ( cmd is RDamage )
				{
					BuildDamage_2( cmd as RDamage, false );
				}
				else if ( cmd is Buffer )
				{
					BuildBuffer_2( cmd as Buffer );
				}
				else if ( cmd is Heal )
				{
					Heal heal = cmd as Heal;
					BuildHeal_2( heal.m_Mns, heal.m_Recover );
				}
				else if ( cmd is Fail )
				{
					Fail fail = cmd as Fail;
					BuildFail_2( fail.m_Mns );
				}
				else if ( cmd is Message )
				{
					Message message = cmd as Message;
					PushMessage( message.message );
				}
				else if ( cmd is Miss )
				{
					Miss miss = cmd as Miss;
					BuildMiss_2( miss.m_Mns );
				}
				else if ( cmd is DecoySrc )
				{
					DecoySrc decoy = cmd as DecoySrc;
					BuildDecoySrc( decoy );
				}
				else if ( cmd is DecoySet )
				{
					DecoySet decoy = cmd as DecoySet;
					BuildDecoySet( decoy );
				}
				else if ( cmd is DecoyDel )
				{
					DecoyDel decoy = cmd as DecoyDel;
					BuildDecoyDel( decoy );
				}
				else if ( cmd is AlterSrc )
				{
					AlterSrc alter = cmd as AlterSrc;
					BuildAlterSrc( alter );
				}
				else if ( cmd is AlterSet )
				{
					AlterSet alter = cmd as AlterSet;
					BuildAlterSet( alter );
				}
				else if ( cmd is AlterDel )
				{
					AlterDel alter = cmd as AlterDel;
					BuildAlterDel( alter );
				}
			}

			// Moves the actor back to its own side and slot, with half-second pauses around the
			// move.
			PushWaitSecond( 0.5f );
			PushMoveTo( m_CurrentActor, m_CurrentActor.m_Side, m_CurrentActor.m_Pos );
			PushWaitSecond( 0.5f );

			for ( int i = 0; i < m_WSKLBk.Count; i ++ )
			{
				BuildWSKLBk( m_WSKLBk[i].m_Mns );
			}
			
			for ( int i = 0; i < m_Dies.Count; i ++ )
			{
				BuildDie( m_Dies[i].m_Mns );
			}

			PushWait();
		}
	}
}
