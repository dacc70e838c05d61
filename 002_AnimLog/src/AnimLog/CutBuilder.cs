using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

namespace AnimLog{
/// <summary>
/// カットビルダー　クラス
/// </summary>
public abstract class CutBuilder {

	/// <summary>
	/// コマンド
	/// </summary>
	public class BaseCmd {
	}

	/// <summary>
	/// ベースのダメージコマンド
	/// </summary>
	public class BaseDamage : BaseCmd {
		public Character 		m_Mns;			///< 陣
		public int				m_Damage;		///< ダメージ
		public int				m_HC;			///< ヒットカウント数
		public int				m_Type;			///< 攻撃タイプ
		public float			m_DamageRate;	///< ダメージレート
	}

	/// <summary>
	/// 通常技のダメージコマンド
	/// </summary>
	public class Damage : BaseDamage {
	}

	/// <summary>
	/// 反撃技によるダメージコマンド
	/// </summary>
	public class RDamage : BaseDamage {
	}

	/// <summary>
	/// バフコマンド （バフ、シールド、BOSTログ）
	/// </summary>
	public class Buffer : BaseCmd {
		public Character		m_Mns;	///< 陣
		public BufferData		m_Data;	///< データ
	}

	/// <summary>
	/// キャラクターの行動
	/// </summary>
	public class CharaAct : BaseCmd {
		public Character		m_Mns;	///< キャラクター
	}

	/// <summary>
	/// 魔導師のスキル引退
	/// </summary>
	public class WSklBk : CharaAct {
	}

	/// <summary>
	/// キャラクターの死亡
	/// </summary>
	public class Die : CharaAct {
	}

	/// <summary>
	/// キャラクターの失敗
	/// </summary>
	public class Fail : CharaAct {
	}
	
	/// <summary>
	/// 回復
	/// </summary>
	public class Heal : BaseCmd {
		public Character	m_Mns;			///< 回復したキャラクター
		public int			m_Recover;		///< 回復値
	}

	/// <summary>
	/// メッセージ
	/// </summary>
	public class Message : BaseCmd {
		public string message;				///< 文字列
	}

	/// <summary>
	/// 攻撃をミスした
	/// </summary>
	public class Miss : CharaAct {
	}
	
	/// <summary>
	/// トラップ関連コマンドの基底クラス
	/// </summary>
	public class BaseTrap : BaseCmd {
		public int			m_Id;			///< トラップID
	}
	
	/// <summary>
	/// アイテム発見もしくはトラップのセットを行うコマンド
	/// </summary>
	public class TrapSet : BaseTrap {
		public int			m_Place;		///< 配置
		public int			m_Type;			///< 種類
	};
	
	/// <summary>
	/// トラップの解除
	/// </summary>
	public class TrapDelete : BaseTrap {
	}
	
	/// <summary>
	/// トラップの起動
	/// </summary>
	public class TrapExec : BaseTrap {
	}

	/// <summary>
	/// デコイの基底
	/// </summary>
	public class BaseDecoy : BaseCmd {
		public Character m_Mns;
	}
	
	/// <summary>
	/// デコイの起点
	/// </summary>
	public class DecoySrc : BaseDecoy {
	}
	
	/// <summary>
	/// デコイの設置
	/// </summary>
	public class DecoySet : BaseDecoy {
		public int m_NumMns;
	}

	/// <summary>
	/// デコイの解除
	/// </summary>
	public class DecoyDel : BaseDecoy {
	}

	/// <summary>
	/// 擬態の基底
	/// </summary>
	public class BaseAlter : BaseCmd {
		public Character m_Mns;
	}
	
	/// <summary>
	/// 擬態の起点
	/// </summary>
	public class AlterSrc : BaseAlter {
	}
	
	/// <summary>
	/// 擬態の設置
	/// </summary>
	public class AlterSet : BaseAlter {
	}

	/// <summary>
	/// 擬態の解除
	/// </summary>
	public class AlterDel : BaseAlter {
	}

	/// <summary>
	/// Starts at 1 from the constructor and is overwritten by the type argument of every PushDamage
	/// call, so BuildSkillEffect uses the effect type of the last normal hit queued.
	/// </summary>
	protected int					m_EffectType;	///< エフェクトタイプ
	protected int					m_AttackType;	///< 技タイプ
	protected AnimLog.Script.Cut	m_CurrentCut;	///< カレントのカット
	/// <summary>
	/// Every queued command in arrival order. The per-kind lists below hold the same objects again
	/// so builders can walk one kind without scanning this list.
	/// </summary>
	protected List<BaseCmd>			m_Commands = new List<BaseCmd>();	///< コマンドリスト

	protected List<Damage>			m_Damages = new List<Damage>();				///< ダメージリスト
	protected List<RDamage>			m_RDamages = new List<RDamage>();			///< ダメージリスト
	protected List<WSklBk>			m_WSKLBk = new List<WSklBk>();				///< WSKLBkリスト
	protected List<Die>				m_Dies = new List<Die>();					///< Dieリスト
	protected List<Fail>			m_Fail = new List<Fail>();					///< Failリスト
	protected List<Buffer>			m_Buffers = new List<Buffer>();				///< バフのコマンドリスト
	protected List<Heal>			m_Heals = new List<Heal>();					///< 回復のコマンドリスト
	protected List<Miss>			m_Misses = new List<Miss>();				///< 攻撃失敗のコマンドリスト
	
	protected List<TrapSet>			m_TrapSets = new List<TrapSet>();			///< トラップ発見コマンドリスト
	protected List<TrapDelete>		m_TrapDeletes = new List<TrapDelete>();		///< トラップ解除コマンドリスト
	protected List<TrapExec>		m_TrapExecs = new List<TrapExec>();			///< トラップ起動コマンドリスト
	
	protected List<BaseDecoy>		m_Decoys = new List<BaseDecoy>();			///< デコイ系コマンドリスト
	protected List<BaseAlter>		m_Alters = new List<BaseAlter>();			///< 擬態系コマンドリスト
	
	protected Color					m_Color;		///< 文字色

	/// <summary>
	/// Set only when a DecoySrc command is built. DecoySet commands built before that point emit
	/// nothing.
	/// </summary>
	private Character				m_DecoySrc;		///< デコイの起点
	/// <summary>
	/// Set only when an AlterSrc command is built. AlterSet commands built before that point emit
	/// nothing.
	/// </summary>
	private Character				m_AlterSrc;		///< 擬態の起点
	

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="attack_type">攻撃種類</param>
	/// <param name="cut">登録先</param>
	/// <param name="color">文字色</param>
	public CutBuilder( int attack_type , Script.Cut cut , Color color ) {
		m_EffectType = 1;	// 1:は技名 2-5は状態異常などのメッセージ
		m_AttackType = attack_type;
		m_CurrentCut = cut;
		m_Color = color;
	}

	/// <summary>
	/// 経過秒のみ積み込む
	/// </summary>
	/// <param name="second">経過秒</param>
	public void PushWaitSecond( float second ) {
		Script.Wait_Second c = new Script.Wait_Second();
		c.m_Second = second;
		m_CurrentCut.m_Actions.Add(c);		
	}

	/// <summary>
	/// 終了待ちをする
	/// </summary>
	public void PushWait() {
		Script.Wait_Action c = new Script.Wait_Action();
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// キャラクターの移動
	/// </summary>
	/// <param name="who">移動するキャラクター</param>
	/// <param name="side">移動先</param>
	/// <param name="pos">移動先</param>
	public void PushMoveTo( Character who , Report.BTL_SIDE_KIND side , int pos ) {
		Script.MoveTo c = new Script.MoveTo();
		c.m_Who.m_Side = who.m_Side;
		c.m_Who.m_Pos = who.m_Pos;
		c.m_To.m_Side = side;
		c.m_To.m_Pos = pos;
		m_CurrentCut.m_Actions.Add(c);		
	}

	/// <summary>
	/// 改行する
	/// </summary>
	public void PushParagraph() {
		Script.Paragraph c = new Script.Paragraph();
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// インデントを行う
	/// </summary>
	public void PushIndent() {
		Script.Indent c = new Script.Indent();
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// メッセージ
	/// </summary>
	/// <param name="message"></param>
	public void PushMessage( string message ) {
		Script.Message c = new Script.Message();
		c.m_String = message;
		c.m_Color = m_Color;
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// メッセージ
	/// </summary>
	/// <param name="message"></param>
	/// <param name="message2"></param>
	public void PushMessage( string message , string message2 ) {
		Script.Message c = new Script.Message();
		c.m_String = message;
		c.m_String2 = message2;
		c.m_Color = m_Color;
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// 空白を挿入する
	/// </summary>
	public void PushSpace() {
		Script.Space c = new Script.Space();
		m_CurrentCut.m_Actions.Add(c);
	}

	/// <summary>
	/// ダメージ情報を登録する
	/// </summary>
	/// <param name="mns">ダメージを与えられるキャラクター</param>
	/// <param name="damage">ダメージ値</param>
	/// <param name="hc">ヒットカウント</param>
	public virtual void PushDamage( Character mns , int damage , int hc , float damagerate , int type ) {
		// The stored m_Type comes from the builder's attack type, not from the type argument. That
		// argument only replaces m_EffectType, so the last call wins.
		Damage c = new Damage();
		c.m_Mns = mns;
		c.m_Damage = damage;
		c.m_HC = hc;
		c.m_Type = m_AttackType;
		c.m_DamageRate = damagerate;
		m_EffectType = type;
		m_Damages.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// リアクション技のダメージ情報を登録する
	/// </summary>
	/// <param name="mns">ダメージを与えられるキャラクター</param>
	/// <param name="damage">ダメージ値</param>
	/// <param name="hc">ヒットカウント</param>
	public virtual void PushRDamage( Character mns , int damage , int hc , float damagerate = 1 ) {
		// Counter-hits take the rate 1 by default and, unlike PushDamage, never change
		// m_EffectType.
		RDamage c = new RDamage();
		c.m_Mns = mns;
		c.m_Damage = damage;
		c.m_HC = hc;
		c.m_Type = m_AttackType;
		c.m_DamageRate = damagerate;
		m_RDamages.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// バフのコマンドを登録する
	/// </summary>
	/// <param name="mns">コマンドを得るキャラクター</param>
	/// <param name="data">バフデータ</param>
	public virtual void PushBuff( Character mns , BufferData data ) {
		Buffer c = new Buffer();
		c.m_Mns = mns;
		c.m_Data = data;
		m_Buffers.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 死亡コマンドを登録する
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushDie( Character mns ) {
		Die c = new Die();
		c.m_Mns = mns;
		m_Dies.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 魔導師のスキル引退コマンドを登録する
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushWSklBk( Character mns ) {
		WSklBk c = new WSklBk();
		c.m_Mns = mns;
		m_WSKLBk.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 失敗コマンドを登録する
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushMFail( Character mns ) {
		Fail c = new Fail();
		c.m_Mns = mns;
		m_Fail.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 回復コマンドを登録する
	/// </summary>
	/// <param name="mns">回復するキャラクター</param>
	/// <param name="recover">回復値</param>
	public virtual void PushMHel( Character mns , int recover ) {
		Heal c = new Heal();
		c.m_Mns = mns;
		c.m_Recover = recover;
		m_Heals.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// メッセージを登録する
	/// </summary>
	/// <param name="message"></param>
	public virtual void PushString( string message ) {
		Message c = new Message();
		c.message = message;
		m_Commands.Add( c );
	}

	/// <summary>
	/// ミスコマンドを登録する
	/// </summary>
	/// <param name="mns">ミスしたキャラクター</param>
	public virtual void PushMiss( Character mns ) {
		Miss c = new Miss();
		c.m_Mns = mns;
		m_Misses.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// トラップ発見もしくはトラップ設置コマンド登録
	/// </summary>
	/// <param name="id">ユニークID</param>
	/// <param name="place">トラップ設置場所</param>
	/// <param name="type">トラップの種類</param>
	public virtual void PushTrapSet( int id , int place , int type ) {
		TrapSet c = new TrapSet();
		c.m_Id = id;
		c.m_Place = place;
		c.m_Type = type;
		m_TrapSets.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// トラップ解除コマンド
	/// </summary>
	/// <param name="id">ユニークID</param>
	public virtual void PushTrapDelete( int id ) {
		TrapDelete c = new TrapDelete();
		c.m_Id = id;
		m_TrapDeletes.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// トラップ起動コマンド
	/// </summary>
	/// <param name="id">ユニークID</param>
	public virtual void PushTrapExec( int id ) {
		TrapExec c = new TrapExec();
		c.m_Id = id;
		m_TrapExecs.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// デコイ起点陣登録
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushDecoySrc( Character mns ) {
		DecoySrc c = new DecoySrc();
		c.m_Mns = mns;
		m_Decoys.Add(c);
		m_Commands.Add( c );
	}
	
	/// <summary>
	/// デコイの設置
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushDecoySet( Character mns , int numMns ) {
		DecoySet c = new DecoySet();
		c.m_Mns = mns;
		c.m_NumMns = numMns;
		m_Decoys.Add(c);
		m_Commands.Add( c );
	}
	
	/// <summary>
	/// デコイの解除
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushDecoyDel( Character mns ) {
		DecoyDel c = new DecoyDel();
		c.m_Mns = mns;
		m_Decoys.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 擬態起点陣登録
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushAlterSrc( Character mns ) {
		AlterSrc c = new AlterSrc();
		c.m_Mns = mns;
		m_Alters.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 擬態の設置
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushAlterSet( Character mns ) {
		AlterSet c = new AlterSet();
		c.m_Mns = mns;
		m_Alters.Add(c);
		m_Commands.Add( c );
	}
	
	/// <summary>
	/// 擬態の解除
	/// </summary>
	/// <param name="mns"></param>
	public virtual void PushAlterDel( Character mns ) {
		AlterDel c = new AlterDel();
		c.m_Mns = mns;
		m_Alters.Add(c);
		m_Commands.Add( c );
	}

	/// <summary>
	/// 失敗コマンド
	/// </summary>
	/// <param name="mns"></param>
	public virtual void BuildFail( Character mns ) {
		// Pushes the localized line first and then the animation action, so the text shows before
		// the effect plays. The other Build methods for single characters follow the same order.
		string message = MLTable.GetString( 3407 );
		message = message.Replace( "[MONSTER_01]" , mns.GetName() );
		PushMessage(message);
		Script.Fail fail = new Script.Fail();
		m_CurrentCut.m_Actions.Add(fail);
		fail.m_Who.m_Side = mns.m_Side;
		fail.m_Who.m_Pos = mns.m_Pos;			
	}

	/// <summary>
	/// 魔導師スキル撤退コマンド
	/// </summary>
	/// <param name="mns"></param>
	public virtual void BuildWSKLBk( Character mns ) {
		string message = MLTable.GetString( 3403 );
		message = message.Replace( "[MONSTER_01]" , mns.GetName() );
		PushMessage(message);
		Script.WSklBk wskl = new Script.WSklBk();
		m_CurrentCut.m_Actions.Add(wskl);
		wskl.m_Who.m_Side = mns.m_Side;
		wskl.m_Who.m_Pos = mns.m_Pos;			
	}

	/// <summary>
	/// Die コマンド
	/// </summary>
	public virtual void BuildDie( Character mns ) {
		string message = MLTable.GetString( 3405 );
		message = message.Replace( "[MONSTER_01]" , mns.GetName() );
		PushMessage(message);
		Script.Die die = new Script.Die();
		m_CurrentCut.m_Actions.Add(die);
		die.m_Who.m_Side = mns.m_Side;
		die.m_Who.m_Pos = mns.m_Pos;			
	}

	/// <summary>
	/// Heal コマンド
	/// </summary>
	/// <param name="mns"></param>
	/// <param name="recover"></param>
	public virtual void BuildHeal( Character mns , int recover ) {
		string message = MLTable.GetString( 3378 );
		message = message.Replace( "[MONSTER_01]" , mns.GetName() );
		message = message.Replace( "[VALUE_01]" , recover.ToString() );
		PushMessage(message);
		Script.Heal heal = new Script.Heal();
		m_CurrentCut.m_Actions.Add(heal);
		heal.m_Who.m_Side = mns.m_Side;
		heal.m_Who.m_Pos = mns.m_Pos;			
		heal.m_Recover = recover;
	}

	/// <summary>
	/// バフ追加メッセージ
	/// </summary>
	/// <param name="buff"></param>
	public virtual void BuildBuffer( Buffer buff ) {
		// An empty result means no line should be shown, as for REVIVE, MAX and some table
		// entries. The buff animation is still queued so the visual effect is not lost.
		string message = EffectString( buff.m_Mns.GetName() , (int)buff.m_Data.m_Type , (int)buff.m_Data.m_Kind , buff.m_Data.m_Val );
		if( message.Length > 0 ) {
			PushMessage(message);
		}
		Script.MBuffer buffer = new Script.MBuffer();
		m_CurrentCut.m_Actions.Add(buffer);
		buffer.m_Who.m_Side = buff.m_Mns.m_Side;
		buffer.m_Who.m_Pos = buff.m_Mns.m_Pos;
		buffer.m_Data = buff.m_Data;
	}

	/// <summary>
	/// Builds the buff or tolerance line from string table ids. Type is clamped to 0..78 and kind
	/// to 0..8 before any lookup, so out-of-range values pick an edge entry instead of throwing.
	/// </summary>
	public string EffectString( string monstername , int type , int kind , int val ) {
		type = Mathf.Max( type , 0 );
		type = Mathf.Min( type , 78 );
		ushort[] types = new ushort[] {
			3379 , // STR
			3380 , // DEF
			3381 , // MAG
			3382 , // SPR
			3383 , // DEX
			3384 , // AGI
			3385 , // LUC
			3386 , // HIT
			3387 , // EVA
			3388 , // CRI
			3389 , // BRK
			3547 , // AVO
			3539 , // PDEF
			3540 , // MDEF
			3541 , // PSPR
			3542 , // MSPR
			3543 , // ATKRNG
			3544 , // MPATKRNG
			3545 , // MSATKRNG				       
			3548 , // PNULL
			3549 , // PWEAK
			3550 , // PHALF
			3551 , // PREFLECT
			3552 , // MNULL
			3553 , // MWEAK
			3554 , // MHALF
			3555 , // MREFLECT
			3556 , // SNULL
			3557 , // SWEAK
			3558 , // SHALF
			3559 , // SREFLECT		
			3560 , // PRECOVER
			3561 , // MRECOVER
			3562 , // SRECOVER
			3563 , // PDRAIN
			3564 , // MDRAIN
			3565 , // SDRAIN
			3566 , // PREVENGE
			3567 , // MREVENGE
			3568 , // SREVENGE
			3569 , // PREACTION
			3570 , // MREACTION
			3571 , // SREACTION
			3572 , // PABSORB
			3573 , // MABSORB
			3574 , // SABSORB
			3575 , // EXOTIC
			3614 , // EP_B
			3615 , // EP_P
			3616 , // EP
			3617 , // EP_Q
			3618 , // EP_V
			3619 , // EP_N
			3620 , // EP_E
			3621 , // EP_I

			// ダミー
			3379 , // MAX
			3379 , // RESIST_NONE
			3379 , // TYPE_ATTACK
			3379 , // TYPE_MAGIC
			3379 , // TYPE_MYTH
			3379 , // TYPE_BREATH
			3379 , // TYPE_HEAL
			3379 , // TYPE_CUSTOM
			3379 , // NONE
			3379 , // TRAP
			3379 , // DECOY
			3379 , // NPC
			3379 , // NPC2
			3379 , // NPC3
			3379 , // NPC4
			3379 , // NPC5
			3379 , // NPC6
			3379 , // NPC7
			3379 , // NPC8
			3379 , // SWLLOW
			3379 , // SWLNEAR
			3379 ,
			3379 ,
			3379 // 	BufferType.INVALID
		};
		// After the clamp to 78 this bound has no effect while the table holds 79 entries. If the
		// clamp is raised, types.Length would index one past the end.
		type = Mathf.Min(type,types.Length);
		kind = Mathf.Max( kind , 0);
		kind = Mathf.Min( kind , 8 );
		// Revive and MAX produce no text at all, and the caller then skips pushing a message.
		if( kind == (int)Battle.BufferKind.REVIVE || kind == (int)Battle.BufferKind.MAX ) {
			return string.Empty;
		}
		ushort _type_id = types[type];
		string type_str = MLTable.GetString( _type_id );
		// パラメーター異常状態
		if( type < (int)BufferType.HIT ) {
			ushort[] id_table = new ushort[]{
				3391 , // NONE;
				3391 , // UP;
				3399 , // DOWN;
				3400 , // SET
				3401 , // ALTER
				3402 , // PLULAL
				3391, // RESTORE 
			};
			if( kind == (int)Battle.BufferKind.UP || kind == (int)Battle.BufferKind.RESTORE ) {
				// The raw value is scaled by 1/1000 for display. For example, 1500 or -1500 both
				// show as 1.5, because the sign is dropped by Abs.
				float val_f = Mathf.Abs( (float)val );
				val_f /= 1000.0f;
				string message_3;
				if( kind == (int)Battle.BufferKind.UP ) {
					message_3 = MLTable.GetString( 3397 );					
				}
				else {
					message_3 = MLTable.GetString( 3398 );					
				}
				message_3 = message_3.Replace( "[MONSTER_01]" , monstername );
				message_3 = message_3.Replace( "[KIND_01]" , type_str );
				message_3 = message_3.Replace( "[VALUE_01]" , val_f .ToString() );
				return message_3;
			}
			else {
				// Kinds that remain here index a seven-entry table. A clamped kind of 7 or 8 that
				// is not REVIVE or MAX would fall outside it.
				string message = MLTable.GetString( id_table[kind] );			
				message = message.Replace( "[MONSTER_01]" , monstername );
				message = message.Replace( "[KIND_01]" , type_str );
				return message;
			}
		}
		// 耐性トレランス
		else {
			ushort[] id_table = new ushort[]{
				3391 , // NONE;
				3392 , // UP;
				3393 , // DOWN;
				3394 , // SET;
				3395 , // ALTER;
				3396 , // PLULAR
				3392 , // RESTORE;
			};
			string message = MLTable.GetString( id_table[kind] );			
			message = message.Replace( "[MONSTER_01]" , monstername );
			message = message.Replace( "[KIND_01]" , type_str );
			return message;
		}
	}

	/// <summary>
	/// 技効果を仕込む
	/// </summary>
	public void BuildSkillEffect() {
		// 技効果を計算する
		Report.BTL_SIDE_KIND side = Report.BTL_SIDE_KIND.ATTACK;
		// A bit mask of target positions built by OR-ing each target's m_Pos, so that one effect
		// can cover several slots on one side.
		int pos = 0;
		int num = 0;
		for( int i = 0 ; i < m_Damages.Count ; i ++ ) {
			// Only targets on the side seen last are kept. A change of side resets both the mask
			// and the count, and misses continue from where the damage loop stopped.
			if( side != m_Damages[i].m_Mns.m_Side ) {
				num = 0;
				pos = 0;
			}
			side = m_Damages[i].m_Mns.m_Side;
			pos |= m_Damages[i].m_Mns.m_Pos;
			num ++;
		}
		for( int i = 0 ; i < m_Misses.Count ; i ++ ) {
			if( side != m_Misses[i].m_Mns.m_Side ) {
				num = 0;
				pos = 0;
			}
			side = m_Misses[i].m_Mns.m_Side;
			pos |= m_Misses[i].m_Mns.m_Pos;
			num ++;
		}
		Script.AttackEffect effect = new Script.AttackEffect();
		m_CurrentCut.m_Actions.Add(effect);
		effect.m_Count = num;
		effect.m_Pos.m_Side = side;
		effect.m_Pos.m_Pos = pos;
		// When there are no damages or misses, the effect goes to the ATTACK side with count 0 and
		// an empty mask.
		effect.m_EffectType = m_EffectType;
	}

	/// <summary>
	/// ミスのカットを仕込む
	/// </summary>
	/// <param name="mns"></param>
	public void BuildMiss( Character mns ) {
		Script.Miss miss = new Script.Miss();
		m_CurrentCut.m_Actions.Add(miss);
		miss.m_Who.m_Side = mns.m_Side;
		miss.m_Who.m_Pos = mns.m_Pos;			
	}
	
	/// <summary>
	/// トラップ発見もしくはトラップ設置のカットを仕込む
	/// </summary>
	/// <param name="msg">メッセージ</param>
	public void BuildTrapSet( TrapSet msg ) {
		Script.TrapSet cut = new Script.TrapSet();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Id = msg.m_Id;
		cut.m_Place = msg.m_Place;
		cut.m_Type = msg.m_Type;
	}
	
	/// <summary>
	/// トラップ解除のカットを仕込む
	/// </summary>
	/// <param name="msg">メッセージ</param>
	public void BuildTrapDelete( TrapDelete msg ) {
		Script.TrapDelete cut = new Script.TrapDelete();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Id = msg.m_Id;
	}
	
	/// <summary>
	/// トラップ起動のカットを仕込む
	/// </summary>
	/// <param name="msg">メッセージ</param>
	public void BuildTrapExec( TrapExec msg ) {
		Script.TrapExec cut = new Script.TrapExec();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Id = msg.m_Id;
		// Waits for the trap animation to finish before any later action in the cut starts.
		PushWait();
	}
	
	/// <summary>
	/// デコイの出発点カットを仕込む
	/// </summary>
	public void BuildDecoySrc( DecoySrc msg ) {
		m_DecoySrc = msg.m_Mns;
	}
	
	/// <summary>
	/// デコイの設置
	/// </summary>
	public void BuildDecoySet( DecoySet msg ) {
		// The source must come from an earlier DecoySrc in the same command stream, since the move
		// is drawn from it to the target.
		if( m_DecoySrc == null ) {
			return;
		}
		Script.DecoySet cut = new Script.DecoySet();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Who.m_Side = m_DecoySrc.m_Side;
		cut.m_Who.m_Pos = m_DecoySrc.m_Pos;
		cut.m_To.m_Side = msg.m_Mns.m_Side;
		cut.m_To.m_Pos = msg.m_Mns.m_Pos;
		cut.m_Num = msg.m_NumMns;
	}
	
	/// <summary>
	/// デコイの解除
	/// </summary>
	public void BuildDecoyDel( DecoyDel msg ) {
		Script.DecoyDel cut = new Script.DecoyDel();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Who.m_Side = msg.m_Mns.m_Side;
		cut.m_Who.m_Pos = msg.m_Mns.m_Pos;
	}
	
	/// <summary>
	/// 擬態起点陣カットを仕込む
	/// </summary>
	public void BuildAlterSrc( AlterSrc msg ) {
		m_AlterSrc = msg.m_Mns;
	}
	
	/// <summary>
	/// 擬態の設置
	/// </summary>
	public void BuildAlterSet( AlterSet msg ) {
		// The source must come from an earlier AlterSrc in the same command stream, since the move
		// is drawn from it to the target.
		if( m_AlterSrc == null ) {
			return;
		}
		Script.AlterSet cut = new Script.AlterSet();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Who.m_Side = m_AlterSrc.m_Side;
		cut.m_Who.m_Pos = m_AlterSrc.m_Pos;
		cut.m_To.m_Side = msg.m_Mns.m_Side;
		cut.m_To.m_Pos = msg.m_Mns.m_Pos;
	}
	
	/// <summary>
	/// 擬態の解除
	/// </summary>
	public void BuildAlterDel( AlterDel msg ) {
		Script.AlterDel cut = new Script.AlterDel();
		m_CurrentCut.m_Actions.Add(cut);
		cut.m_Who.m_Side = msg.m_Mns.m_Side;
		cut.m_Who.m_Pos = msg.m_Mns.m_Pos;
	}

	//----------------------------------------------- ビルド
	/// <summary>
	/// ビルドする
	/// </summary>
	public abstract void Build();
}
}
