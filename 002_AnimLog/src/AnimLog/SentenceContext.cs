/*
 * Turns a stream of battle events into the Cuts of an output Scene. IncrementCut is the central
 * step. It builds any pending CutBuilder into the current cut, picks the message color from the
 * current actor, and appends a fresh cut. Simple events write actions straight into m_CurrentCut.
 * Actor actions open a builder that gathers damage, buffs, deaths and similar events until the
 * next cut change or Finish calls its Build. Setup must come first, because IncrementCut appends
 * to m_OutputScene.
 */
using System;
using System.Linq;
using System.Text;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	/** コマンド列を構築するためのシーンクラス */
	public class SentenceContext
	{
		/** 出力シーン */
		public Scene				m_OutputScene;

		/** 出力中のムービー */
		protected AnimLog.Script.Cut		m_CurrentCut;

		/** プレイヤーのサイド */
		public Report.BTL_SIDE_KIND	m_PlayerSide;

		/** 現在の行動キャラクタ */
		public Character			m_CurrentActor;

		/** 現在行動のターンナンバー */
		public int					m_CurrentTurn;

		/// <summary>
		/// Set true by Clear and TurnStart, and cleared by the next SetActor.
		/// </summary>
		public bool					m_TurnStartUp;

		/** 物理攻撃だったらtrue */
		public bool					m_NormalAttack;

		/** 出力メッセージのカラー */
		public Color				m_MessageColor;
	
		/// <summary>
		/// The builder that is still collecting. IncrementCut and Finish call Build on it before
		/// dropping it. Clear drops it without Build.
		/// </summary>
		protected CutBuilder		m_CutBuilder;

		public SentenceContext()
		{
		}

		/** 初期化 */
		public void Setup( Report.BTL_SIDE_KIND side, Scene scene )
		{
			m_OutputScene = scene;	
			m_PlayerSide = side;

			// Clear resets the per-turn state but keeps the scene and player side just assigned.
			Clear();
		}

		/** 終了処理 */
		public void Finish()
		{
			// Emits the pending builder's actions before the state is reset.
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.Build();
				m_CutBuilder = null;
			}

			Clear();
		}

		/** 終了処理 */
		public void Finish( SIM_ReportBattleDetail detail )
		{
			// With a pending builder, the end-of-battle script goes into that builder's cut.
			// Without one, a new cut is opened for it first.
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.Build();
				m_CutBuilder = null;
			}
			else
			{
				IncrementCut();
			}

			m_CutBuilder =new AnimLogScriptBuilderCutBattleEndScript( detail, m_CurrentCut );
			m_CutBuilder.Build();
			m_CutBuilder = null;

			Clear();
		}

		public void PushBattleStart()
		{
			IncrementCut();
			PushParagraph();
			PushMessage( MLTable.GetString( 3411 ), Color.yellow );
			PushCaption( Caption.Type.BATTLE_START );
			PushWait();
		}

		public void PushStartup()
		{
			IncrementCut();
			PushParagraph();
			string message = MLTable.GetString( 3412 );
			PushMessage( message, Color.yellow );
			PushCaption( Caption.Type.START_UP );
			PushWait();
		}

		/** 变数クリア */
		public void Clear()
		{
			// Any pending builder is discarded here without Build. Callers that need its output go
			// through Finish or IncrementCut first.
			m_CurrentActor			= null;
			m_CurrentTurn			= 0;
			m_TurnStartUp			= true;
			m_NormalAttack			= false;
			m_MessageColor			= Color.white;
	
			m_CutBuilder			= null;
		}

		/** 現在カットの終了と新しいカットの追加 */
		public void IncrementCut()
		{
			// Color rule: no actor, or an actor on the player's side, gives white, and any other
			// side gives red. For example, if the player is DEFENSE and the actor is on another
			// side, the text is red. Builders copy this color when they are created.
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.Build();
				m_CutBuilder = null;
			}

			if ( m_CurrentActor == null )
			{
				m_MessageColor = Color.white;
			}
			else if ( m_CurrentActor.m_Side == m_PlayerSide )
			{
				m_MessageColor = Color.white;
			}
			else
			{
				m_MessageColor = Color.red;
			}

			m_CurrentCut			= new Script.Cut();
			m_OutputScene.m_Cuts.Add( m_CurrentCut );	
		}

		/// <summary>
		/// These Push helpers append to m_CurrentCut, so a cut must already be open through
		/// IncrementCut or one of its callers.
		/// </summary>
		public void PushWaitSecond( float second )
		{
			Wait_Second action	= new Wait_Second();
			action.m_Second		= second;

			m_CurrentCut.m_Actions.Add( action );
		}

		public void PushWait()
		{
			Wait_Action action	= new Wait_Action();
			m_CurrentCut.m_Actions.Add( action );
		}

		public void PushCaptionResult( Report.BTL_END_RESULT result )
		{
			CaptionResult action = new CaptionResult();
			m_CurrentCut.m_Actions.Add( action );
			action.m_Result = result;
		}

		public void PushCaptionTurn( int i )
		{
			CaptionTurn action = new CaptionTurn();
			m_CurrentCut.m_Actions.Add( action );
			action.m_TurnNum = i;
		}

		public void PushCaption( Caption.Type type )
		{
			Caption action = new Caption();
			m_CurrentCut.m_Actions.Add( action );
			action.m_Type = type;
		}

		public void PushParagraph()
		{
			Script.Paragraph action = new Script.Paragraph();
			m_CurrentCut.m_Actions.Add( action );
		}

		/// <summary>
		/// Uses the color chosen by the last IncrementCut. The overloads below take an explicit
		/// color instead.
		/// </summary>
		public void PushMessage( string message )
		{
			Script.Message action	= new Script.Message();
			m_CurrentCut.m_Actions.Add( action );

			action.m_String			= message;
			action.m_Color			= m_MessageColor;
		}

		public void PushMessage( string message, Color col )
		{
			Script.Message action	= new Script.Message();
			m_CurrentCut.m_Actions.Add( action );

			action.m_String			= message;
			action.m_Color			= col;
		}

		public void PushMessage( string message, string message2, Color col )
		{
			Script.Message action	= new Script.Message();
			m_CurrentCut.m_Actions.Add( action );

			action.m_String			= message;
			action.m_String2		= message2;
			action.m_Color			= col;
		}

		public void PushSE( Script.SE.ID id )
		{
			Script.SE action		= new Script.SE();
			m_CurrentCut.m_Actions.Add( action );

			action.m_ID				= id;
		}

		public void TurnStart()
		{
			m_TurnStartUp			= true;

			IncrementCut();

			PushCaptionTurn( m_CurrentTurn );
			PushParagraph();

			{
				string message = MLTable.GetString( 3415 );
				// The turn number shown is whatever the caller stored in m_CurrentTurn. After
				// Clear it is 0.
				message = message.Replace ( "[VALUE_01]", m_CurrentTurn.ToString () );
				PushMessage( message, Color.yellow );
			}
			PushWait();
		}

		public void TurnEnd()
		{
			// The actor is cleared before the new cut so that cut's messages default to white.
			m_CurrentActor		= null;
			IncrementCut();
		}

		public void SetActor( Character actor )
		{
			// The actor is stored before IncrementCut so the new cut's color reflects this actor.
			// The SetActor action is then the cut's first action.
			m_CurrentActor		= actor;

			IncrementCut();

			SetActor action = new SetActor();
			action.m_ActorName = actor.GetName();
			m_CurrentCut.m_Actions.Add( action );

			if ( !m_TurnStartUp ) return;

			m_TurnStartUp		= false;
		}

		/** モンスター本体アクションコマンドの作成 */
		public void NewBuilder( Character mns )
		{
			SetActor( mns );
			// Opens a new cut for mns and starts a builder for a monster's own action, using that
			// cut and color.
			m_CutBuilder = new CutBuilder_MSmn( m_CurrentCut, m_MessageColor, m_CurrentActor );
		}

		/** コマンド発動イベント */
		public void PushCommand( int commandid )
		{
			// Starts a cut-in builder with a fixed attack type of 5 and passes it the command id.
			m_CutBuilder = new CutBuilder_CutIn( 5, m_CurrentCut, m_MessageColor, m_CurrentActor );
			(m_CutBuilder as CutBuilder_CutIn).PushCommand ( commandid );
		}

		/** スキル発動イベント */
		public void PushSkill( int skillid, int attack_type )
		{
			// ショートアタック
			if ( skillid == 0 || skillid == 1 )
			{
				// For skill 0 or 1, attack types 4, 6, 8, 10, 12 and 14 choose the long attack and
				// every other type chooses the short attack. For example, skill 1 with type 6
				// gives long, and type 5 gives short. Other skill ids always use a cut-in.
				switch ( attack_type )
				{
				case 4:
				case 6:
				case 8:
				case 10:
				case 12:
				case 14:
					m_CutBuilder = new CutBuilder_LongAttack( skillid, attack_type, m_CurrentCut, m_MessageColor, m_CurrentActor );
					break;
				default:
					m_CutBuilder = new CutBuilder_ShortAttack( skillid, attack_type, m_CurrentCut, m_MessageColor, m_CurrentActor );
					break;
				}
			}
			else
			{
				m_CutBuilder = new CutBuilder_CutIn( attack_type, m_CurrentCut, m_MessageColor, m_CurrentActor );
				(m_CutBuilder as CutBuilder_CutIn).PushSkill ( skillid );
			}
		}

		/** モンスターひとり分のアクションを記録する */
		public void PushMSmn( Character mns )
		{					
			NewBuilder( mns );
		}

		public void PushCSmn( Character cmd )
		{
			NewBuilder( cmd );
		}

		public void PushCSkl( Character cmd, int command )
		{
			SetActor( cmd );
			PushCommand( command );
		}


		public void PushMSkl( Character mns, int skill, int type = -1)
		{
			SetActor( mns );
			// A negative type, the default, means the monster's card_attack_type is looked up by
			// its ID.
			if (type < 0) {
				MonsterDataBase.Monster mons = AppGlobal.GetMonster(mns.m_ID);
				type = mons.card_attack_type;
			}
			PushSkill( skill, type );
		}

		/** アクションダメージの記録 */
		public void PushDamage( Character mns, int damage, int hc, float damagerate, int type )
		{
			// If no builder is pending, NewBuilder opens a new cut with mns as the actor before
			// the damage is recorded. The other Push methods that use NewBuilder behave the same
			// way.
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushDamage( mns, damage, hc, damagerate, type );
		}

		/** アクションリアクションダメージの記録 */
		public void PushRDamage( Character mns, int damage, int hc )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushRDamage( mns, damage, hc, 1.0f );
		}

		/** アクションバフの記録 */
		public void PushBuff( Character mns, BufferData buff )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushBuff( mns, buff );
		}

		/** アクション死亡処理の記録 */
		public void PushDie( Character mns )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushDie( mns );
		}

		/** サクルバックの記録 */
		public void PushWSklBk( Character mns )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushWSklBk( mns );
		}

		/** ミス演出 */
		public void PushMMiss( Character mns )
		{
			// Stun, wait and this miss are written directly into a new cut opened for the actor,
			// with no builder, followed by a fixed 0.75 s pause.
			SetActor( mns );

			PushParagraph();

			string message = MLTable.GetString( 3404 );
			message = message.Replace( "[MONSTER_01]", mns.GetName() );

			PushMessage( message );
			PushWaitSecond( 0.75f );
		}

		/** ターン保留 */
		public void PushMWait( Character mns )
		{
			SetActor( mns );

			PushParagraph();

			string message = MLTable.GetString( 3406 );
			message = message.Replace( "[MONSTER_01]", mns.GetName() );
			
			PushMessage( message );
			PushWaitSecond( 0.75f );
		}

		/** システムに強制的に引き止められてる演出 */
		public void PushMFail( Character mns )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushMFail( mns );
		}

		/** スタン演出 */
		public void PushMStn( Character mns )
		{
			SetActor( mns );

			PushParagraph();

			string message = MLTable.GetString( 3408 );
			message = message.Replace( "[MONSTER_01]", mns.GetName() );
			
			PushMessage( message );

			PushSE( SE.ID.STUN );

			PushWaitSecond( 0.75f );
		}

		/** 戦闘終了演出 */
		public void PushBattleEnd( int type )
		{
			IncrementCut();
			// The result caption comes from ReportContextScript.GetPlayerResult. The type argument
			// is not used to choose it.
			PushCaptionResult ( ReportContextScript.GetPlayerResult() );
			PushWait();
		}

		/** アクション回復処理の記録 */
		public void PushMHel( Character mns, int recover )
		{
			if ( m_CutBuilder == null )
			{
				//ここには来ねぇだろ
				NewBuilder( mns );
			}

			m_CutBuilder.PushMHel( mns, recover );
		}

		/** ターン回復処理の記録 */
		public void PushMRecover( Character mns, int recover )
		{
			// Consecutive recoveries of this kind share one builder and one cut. Any other pending
			// builder is first built by IncrementCut.
			if ( !(m_CutBuilder is AnimLogScriptBuilderCutMRecoverScript) )
			{
				IncrementCut();
				m_CutBuilder = new AnimLogScriptBuilderCutMRecoverScript( m_CurrentCut );
			}
			
			if ( m_CutBuilder == null ) return;

			//下記の関数を呼び出すために仕方なく
			m_CutBuilder.PushMHel( mns, recover );
		}

		/** ターン回復処理の記録 */
		public void PushORecover( Character mns, int recover )
		{
			if ( !(m_CutBuilder is AnimLogScriptBuilderCutORecoverScript) )
			{
				IncrementCut();
				m_CutBuilder = new AnimLogScriptBuilderCutORecoverScript( m_CurrentCut );
			}
			
			if ( m_CutBuilder == null ) return;

			//下記の関数を呼び出すために仕方なく
			m_CutBuilder.PushMHel( mns, recover );
		}

		/** アシストの発動 */
		public void PushMapWeapon( int type, int val )
		{
			// Stands in a synthetic actor with ID 0, slot 0 and side DEFENSE, named through
			// Report.WeaponName. Its text is therefore red unless the player's side is DEFENSE.
			Character actor = new Character();
			actor.m_ID = 0;
			actor.m_Name = Report.WeaponName( type );
			actor.m_Pos = 0;
			actor.m_Side = Report.BTL_SIDE_KIND.DEFENSE;

			SetActor( actor );

			m_CutBuilder = new CutBuilder_MapWeapon( 2, m_CurrentCut, m_MessageColor, m_CurrentActor );
			(m_CutBuilder as CutBuilder_MapWeapon).Push( type, val );
		}
	
		/** モンスターアクション演出のスキル余剰文字列 */
		public void PushStringSmn(string messages)
		{
			// Text goes to the pending builder when there is one, so it appears in that builder's
			// output. Otherwise it is written straight into the current cut in the current color.
			if ( m_CutBuilder == null )
			{
				PushMessage(messages);
			}
			else
			{
				m_CutBuilder.PushString(messages);
			}
		}

		/** スキル攻撃失敗 */
		public void PushSkillAF(Character mns)
		{
			string messages;
			messages = MLTable.GetString ( 3503 );
			messages = messages.Replace("[MONSTER_01]", mns.GetName() );

			if ( m_CutBuilder == null )
			{
				PushMessage(messages);
			}
			else
			{
				m_CutBuilder.PushString(messages);
			}
		}

		/** プロテクト成功 */
		public void PushSkillPR(Character mns)
		{
			string messages;
			messages = MLTable.GetString ( 3504 );
			messages = messages.Replace("[MONSTER_01]", mns.GetName() );

			if ( m_CutBuilder == null )
			{
				PushMessage(messages);
			}
			else
			{
				m_CutBuilder.PushString(messages);
			}
		}

		/** 无敌成功 */
		public void PushSkillIV(Character mns)
		{
			string messages;
			messages = MLTable.GetString ( 3505 );
			messages = messages.Replace("[MONSTER_01]", mns.GetName() );

			if ( m_CutBuilder == null )
			{
				PushMessage(messages);
			}
			else
			{
				m_CutBuilder.PushString(messages);
			}
		}
			
		/// <summary>
		/// Builds one line for a skill buff from the type name, the kind and the value. It returns
		/// an empty string when the kind means no change.
		/// </summary>
		private string SklBuffEffectString( string monstername, int type, int kind, int val )
		{
			//名称選択
			type = Math.Max(type, 0);
			// Clamps type into 0 to 22, the 23 entries of TypeList, so out-of-range values use the
			// first or last name.
			type = Math.Min(type, 22);
			ushort[] TypeList =
			{
				3506, 3507, 3508, 3509, 
				3510, 3511, 3512, 3513, 
				3514, 3515, 3516, 3517, 3518, 
				3519, 3520, 3521, 3522, 3523,
				3576, 3577, 3578, 3579, 3580,
			};
			string TypeString = MLTable.GetString(TypeList[type]);
		
			//情報選択
			kind = Math.Max(kind, 0);
			// Clamps kind into 0 to 8 to match the nine-entry id lists below.
			kind = Math.Min(kind, 8);
			//変数にしないで関数から直接返しても良い、デバッグしやすいように
			if (kind == 7 || kind == 8)	//各情報変化なし
			{
				return string.Empty;
			}
			string effectString;
			if (val != 0)
			{
				ushort[] idList =
				{
					3524, 3524, 3532, 3533, 3534, 3535, 3524, 3524, 3524,
				};
				//上げるか下げるか
				String mainMsg;
				// Kinds 1 and 6 include the amount, with the sign dropped. WAIT_TURN and
				// EFFECTIVE_TURN show it as a whole number. Other types divide it by 10 through
				// template 3536; for example, val -25 gives 2.5.
				if (kind == 1 || kind == 6)
				{
					int plusVal = Math.Abs(val);
					String valMsg;
					switch ((Report.BTL_SKL_BUF_TYPE)type)
					{
					case Report.BTL_SKL_BUF_TYPE.WAIT_TURN:
					case Report.BTL_SKL_BUF_TYPE.EFFECTIVE_TURN:
						valMsg = plusVal.ToString(); 
						break;
					default:
						valMsg = MLTable.GetString(3536);
						valMsg = valMsg.Replace("[VALUE_01]", ((float)plusVal / 10).ToString());
						break;
					}

					if (kind == 1)
					{
						mainMsg = MLTable.GetString(3530);						
					}else{
						mainMsg = MLTable.GetString(3531);
					}
					mainMsg = mainMsg.Replace("[MONSTER_01]",monstername);
					mainMsg = mainMsg.Replace("[KIND_01]", TypeString);
					mainMsg = mainMsg.Replace("[VALUE_01]", valMsg);
					effectString = mainMsg;
				}
				else
				{
					// Other kinds with a nonzero value use a fixed template by kind. Kinds 0 and 6
					// map to 3524 here, but kind 6 never reaches this branch.
					mainMsg = MLTable.GetString(idList[kind]);
					mainMsg = mainMsg.Replace("[MONSTER_01]",monstername);
					mainMsg = mainMsg.Replace("[KIND_01]", TypeString);
					effectString = mainMsg;
				}
			}
			else
			{
				// A zero value selects a different template for kinds 1 to 5.
				ushort[] idList =
				{
					3524, 3525, 3526, 3527, 3528, 3529, 3524, 3524, 3524,
				};
				string mainMsg = MLTable.GetString(idList[kind]);
				mainMsg = mainMsg.Replace("[MONSTER_01]",monstername);
				mainMsg = mainMsg.Replace("[KIND_01]", TypeString);
				effectString = mainMsg;
			}
			return effectString;
		}



		/** スキルバフの記録 */
		public void PushSkillBuff(Character mns, SklBufferData buff )
		{
			string effectString;
			// Type and kind are cast to int so SklBuffEffectString can clamp them and index its
			// tables.
			effectString = SklBuffEffectString(mns.GetName(), (int)buff.m_Type, (int)buff.m_Kind, buff.m_Val);
			if (effectString.Length <= 0)
			{
				return;
			}
			
			if ( m_CutBuilder == null )
			{
				PushMessage(effectString);
			}
			else
			{
				m_CutBuilder.PushString(effectString);
			}
		}

		public void PushMiss(Character mns)
		{
			if ( m_CutBuilder == null )
			{
				// Unlike the other lazy creations, this has no comment, but it behaves the same
				// way: a missing builder opens a new cut for mns.
				NewBuilder( mns );
			}

			m_CutBuilder.PushMiss( mns );
		}

		/** ダメージ演出 */
		public void PushDMGType( int damage_type )
		{
			IncrementCut();
			// Opens its own cut and builder for the damage-type display, replacing whatever was
			// pending after IncrementCut builds it.
			m_CutBuilder = new AnimLogScriptBuilderCutDamageTypeScript( m_CurrentCut, m_MessageColor, damage_type );

			if ( m_CutBuilder == null ) return;
		}

		public void PushTrapSet( int id, int place, int type )
		{
			// Trap, decoy and alter events only reach a pending builder. When none exists, the
			// event is dropped.
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushTrapSet( id, place, type );
			}
		}

		public void PushTrapDelete( int id )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushTrapDelete( id );
			}
		}

		public void PushTrapExec( int id )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushTrapExec( id );
			}
		}

		/** 同化者の設定 */
		public void PushDecoySrc( Character mns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushDecoySrc( mns );
			}
		}

		public void PushDecoySet( Character mns, int numMns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushDecoySet( mns, numMns );
			}
		}

		public void PushDecoyDel( Character mns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushDecoyDel( mns );
			}
		}

		/** 変身者の設定 */
		public void PushAlterSrc( Character mns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushAlterSrc( mns );
			}
		}

		public void PushAlterSet( Character mns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushAlterSet( mns );
			}
		}

		public void PushAlterDel( Character mns )
		{
			if ( m_CutBuilder != null )
			{
				m_CutBuilder.PushAlterDel( mns );
			}
		}
	}
}
