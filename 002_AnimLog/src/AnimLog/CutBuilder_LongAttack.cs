/*
 * Builds a ranged attack cut: a header message naming the actor, a shoot action, then three passes
 * over m_Commands. The first pass handles trap executions. The second launches one projectile
 * toward the first target and adds hits and IN-kind buffs. The third adds messages, reactions and
 * the remaining effects. AttackWhenIdle and TrapWhenIdle share m_bActStart, so whichever runs
 * first launches the only projectile. The WSKLBk and die entries come last, after a 1 second wait.
 */
using System;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	public class CutBuilder_LongAttack : CutBuilder
	{
		public CutBuilder_LongAttack(int skillid, int attack_type, AnimLog.Script.Cut cut, Color color, Character actor) : base(attack_type, cut, color)
		{
			this.m_CurrentActor = actor;
			this.m_skillid = skillid;
		}

		/// <summary>
		/// Only the first call does anything: it sets m_bActStart and aims the bullet at that
		/// command's target with its rate, and later calls return at once. With commands [Fail A,
		/// Damage B rate 0.5], the bullet goes to A with rate 0, and B gets no bullet, only its hit
		/// with rate 0.5. A trap bullet from TrapWhenIdle blocks this method too.
		/// </summary>
		private void AttackWhenIdle(Character mns, float rate = 1f)
		{
			if (this.m_bActStart)
			{
				return;
			}
			this.m_bActStart = true;
			AnimLog.Script.Bullet_Move bullet_Move = new AnimLog.Script.Bullet_Move();
			this.m_CurrentCut.m_Actions.Add(bullet_Move);
			bullet_Move.m_From.m_Side = this.m_CurrentActor.m_Side;
			bullet_Move.m_From.m_Pos = this.m_CurrentActor.m_Pos;
			bullet_Move.m_To.m_Side = mns.m_Side;
			bullet_Move.m_To.m_Pos = mns.m_Pos;
			bullet_Move.m_Type = this.m_AttackType;
			bullet_Move.m_Rate = rate;
			base.PushWaitSecond(0.4f);
		}

		/// <summary>
		/// Trap counterpart of AttackWhenIdle. Its bullet has only a start point, the actor, and it
		/// shares the same once-only flag, so several TrapExec commands launch a single trap
		/// bullet.
		/// </summary>
		private void TrapWhenIdle()
		{
			if (this.m_bActStart)
			{
				return;
			}
			this.m_bActStart = true;
			AnimLog.Script.Bullet_Move_Trap bullet_Move_Trap = new AnimLog.Script.Bullet_Move_Trap();
			this.m_CurrentCut.m_Actions.Add(bullet_Move_Trap);
			bullet_Move_Trap.m_From.m_Side = this.m_CurrentActor.m_Side;
			bullet_Move_Trap.m_From.m_Pos = this.m_CurrentActor.m_Pos;
			bullet_Move_Trap.m_Type = this.m_AttackType;
			base.PushWaitSecond(0.4f);
		}

		/// <summary>
		/// First-pass half of a damage: it makes sure the projectile is launched, then adds a hit
		/// typed with this builder's attack type rather than the damage's own type. The message and
		/// reaction come later, from BuildDamage_2, after the skill effect.
		/// </summary>
		public void BuildDamage_1(CutBuilder.BaseDamage dam, bool normal)
		{
			this.AttackWhenIdle(dam.m_Mns, dam.m_DamageRate);
			AnimLog.Script.DamageHit damageHit = new AnimLog.Script.DamageHit();
			this.m_CurrentCut.m_Actions.Add(damageHit);
			damageHit.m_Who.m_Side = dam.m_Mns.m_Side;
			damageHit.m_Who.m_Pos = dam.m_Mns.m_Pos;
			damageHit.m_Type = this.m_AttackType;
			damageHit.m_Rate = dam.m_DamageRate;
		}

		/// <summary>
		/// Second-pass half of a damage. It uses template 3376 for Damage or 3377 for RDamage, puts
		/// the damage number in [VALUE_01] and m_HC in parentheses as the second part, then adds a
		/// reaction carrying the damage and m_HC.
		/// </summary>
		public void BuildDamage_2(CutBuilder.BaseDamage dam, bool normal)
		{
			if (normal)
			{
				string @string = MLTable.GetString(3376);
				@string = @string.Replace("[MONSTER_01]", dam.m_Mns.GetName());
				@string = @string.Replace("[VALUE_01]", dam.m_Damage.ToString());
				string text = string.Format("({0})", dam.m_HC);
				base.PushMessage(@string, text);
			}
			else
			{
				string string2 = MLTable.GetString(3377);
				string2 = string2.Replace("[MONSTER_01]", dam.m_Mns.GetName());
				string2 = string2.Replace("[VALUE_01]", dam.m_Damage.ToString());
				string text2 = string.Format("({0})", dam.m_HC);
				base.PushMessage(string2, text2);
			}
			AnimLog.Script.DamageReaction damageReaction = new AnimLog.Script.DamageReaction();
			this.m_CurrentCut.m_Actions.Add(damageReaction);
			damageReaction.m_Who.m_Side = dam.m_Mns.m_Side;
			damageReaction.m_Who.m_Pos = dam.m_Mns.m_Pos;
			damageReaction.m_Damage = dam.m_Damage;
			damageReaction.m_HC = dam.m_HC;
		}

		/// <summary>
		/// IN-kind buffers are built here, in the second pass, and BuildBuffer_2 takes every other
		/// kind, so each buffer is built exactly once.
		/// </summary>
		public void BuildBuffer_1(CutBuilder.Buffer buff)
		{
			this.AttackWhenIdle(buff.m_Mns, 1f);
			if (buff.m_Data.m_Kind == Report.BTL_BUF_ACT_KIND.IN)
			{
				base.BuildBuffer(buff);
			}
		}

		public void BuildBuffer_2(CutBuilder.Buffer buff)
		{
			if (buff.m_Data.m_Kind != Report.BTL_BUF_ACT_KIND.IN)
			{
				base.BuildBuffer(buff);
			}
		}

		/// <summary>
		/// The first-pass halves of heal, fail and miss only launch the projectile: a fail aims it
		/// with rate 0, a heal or miss with rate 1. Their visible output comes from the matching _2
		/// methods.
		/// </summary>
		public void BuildHeal_1(Character mns, int recover)
		{
			this.AttackWhenIdle(mns, 1f);
		}

		public void BuildHeal_2(Character mns, int recover)
		{
			base.BuildHeal(mns, recover);
		}

		public void BuildFail_1(Character mns)
		{
			this.AttackWhenIdle(mns, 0f);
		}

		public void BuildFail_2(Character mns)
		{
			base.BuildFail(mns);
		}

		public void BuildMiss_1(Character mns)
		{
			this.AttackWhenIdle(mns, 1f);
		}

		public void BuildMiss_2(Character mns)
		{
			this.BuildMiss(mns);
		}

		public override void Build()
		{
			base.PushParagraph();
			string text;
			// Skill id 0 picks template 3374 and any other id picks 3546; both put the actor's
			// name in [MONSTER_01].
			if (this.m_skillid == 0)
			{
				text = MLTable.GetString(3374);
				text = text.Replace("[MONSTER_01]", this.m_CurrentActor.GetName());
			}
			else
			{
				text = MLTable.GetString(3546);
				text = text.Replace("[MONSTER_01]", this.m_CurrentActor.GetName());
			}
			base.PushMessage(text);
			base.PushIndent();
			AnimLog.Script.Attack_Shoot attack_Shoot = new AnimLog.Script.Attack_Shoot();
			this.m_CurrentCut.m_Actions.Add(attack_Shoot);
			attack_Shoot.m_Who.m_Side = this.m_CurrentActor.m_Side;
			attack_Shoot.m_Who.m_Pos = this.m_CurrentActor.m_Pos;
			attack_Shoot.m_Type = this.m_AttackType;
			base.PushWaitSecond(0.37f);
			// Trap executions are built before any damage. Each adds a 0.5 wait, but only the
			// first can trigger the trap bullet.
			for (int i = 0; i < this.m_Commands.Count; i++)
			{
				CutBuilder.BaseCmd baseCmd = this.m_Commands[i];
				if (baseCmd is CutBuilder.TrapExec)
				{
					this.TrapWhenIdle();
					base.PushWaitSecond(0.5f);
					CutBuilder.TrapExec traple = baseCmd as CutBuilder.TrapExec;
					this.BuildTrapExec(traple);
				}
			}
			// TrapSet and TrapDelete are handled only in this pass. Messages, decoys and alters
			// wait for the third pass.
			for (int j = 0; j < this.m_Commands.Count; j++)
			{
				CutBuilder.BaseCmd baseCmd2 = this.m_Commands[j];
				if (baseCmd2 is CutBuilder.Damage)
				{
					CutBuilder.Damage dam = baseCmd2 as CutBuilder.Damage;
					this.BuildDamage_1(dam, true);
				}
				else if (baseCmd2 is CutBuilder.RDamage)
				{
					CutBuilder.RDamage dam2 = baseCmd2 as CutBuilder.RDamage;
					this.BuildDamage_1(dam2, false);
				}
				else if (baseCmd2 is CutBuilder.Buffer)
				{
					CutBuilder.Buffer buff = baseCmd2 as CutBuilder.Buffer;
					this.BuildBuffer_1(buff);
				}
				else if (baseCmd2 is CutBuilder.Heal)
				{
					CutBuilder.Heal heal = baseCmd2 as CutBuilder.Heal;
					this.BuildHeal_1(heal.m_Mns, heal.m_Recover);
				}
				else if (baseCmd2 is CutBuilder.Fail)
				{
					CutBuilder.Fail fail = baseCmd2 as CutBuilder.Fail;
					this.BuildFail_1(fail.m_Mns);
				}
				else if (baseCmd2 is CutBuilder.Miss)
				{
					CutBuilder.Miss miss = baseCmd2 as CutBuilder.Miss;
					this.BuildMiss_1(miss.m_Mns);
				}
				else if (baseCmd2 is CutBuilder.TrapSet)
				{
					CutBuilder.TrapSet traps = baseCmd2 as CutBuilder.TrapSet;
					this.BuildTrapSet(traps);
				}
				else if (baseCmd2 is CutBuilder.TrapDelete)
				{
					CutBuilder.TrapDelete trapd = baseCmd2 as CutBuilder.TrapDelete;
					this.BuildTrapDelete(trapd);
				}
			}
			// The waits and the skill effect run only if a projectile was launched.
			// BuildSkillEffect needs two or more entries in m_Damages, so a single damage gets no
			// effect and two do.
			if (this.m_bActStart)
			{
				base.PushWaitSecond(0.2f);
				if (this.m_Damages.Count >= 2)
				{
					this.BuildSkillEffect();
				}
				base.PushWaitSecond(0.1f);
			}
			// Third pass, in command order. It skips TrapExec, TrapSet and TrapDelete, which
			// earlier passes already handled.
			for (int k = 0; k < this.m_Commands.Count; k++)
			{
				CutBuilder.BaseCmd baseCmd3 = this.m_Commands[k];
				if (baseCmd3 is CutBuilder.Damage)
				{
					CutBuilder.Damage dam3 = baseCmd3 as CutBuilder.Damage;
					this.BuildDamage_2(dam3, true);
				}
				else if (baseCmd3 is CutBuilder.RDamage)
				{
					CutBuilder.RDamage dam4 = baseCmd3 as CutBuilder.RDamage;
					this.BuildDamage_2(dam4, false);
				}
				else if (baseCmd3 is CutBuilder.Buffer)
				{
					CutBuilder.Buffer buff2 = baseCmd3 as CutBuilder.Buffer;
					this.BuildBuffer_2(buff2);
				}
				else if (baseCmd3 is CutBuilder.Heal)
				{
					CutBuilder.Heal heal2 = baseCmd3 as CutBuilder.Heal;
					this.BuildHeal_2(heal2.m_Mns, heal2.m_Recover);
				}
				else if (baseCmd3 is CutBuilder.Fail)
				{
					CutBuilder.Fail fail2 = baseCmd3 as CutBuilder.Fail;
					this.BuildFail_2(fail2.m_Mns);
				}
				else if (baseCmd3 is CutBuilder.Message)
				{
					CutBuilder.Message message = baseCmd3 as CutBuilder.Message;
					base.PushMessage(message.message);
				}
				else if (baseCmd3 is CutBuilder.Miss)
				{
					CutBuilder.Miss miss2 = baseCmd3 as CutBuilder.Miss;
					this.BuildMiss_2(miss2.m_Mns);
				}
				else if (baseCmd3 is CutBuilder.DecoySrc)
				{
					CutBuilder.DecoySrc decoy = baseCmd3 as CutBuilder.DecoySrc;
					this.BuildDecoySrc(decoy);
				}
				else if (baseCmd3 is CutBuilder.DecoySet)
				{
					CutBuilder.DecoySet decoy2 = baseCmd3 as CutBuilder.DecoySet;
					this.BuildDecoySet(decoy2);
				}
				else if (baseCmd3 is CutBuilder.DecoyDel)
				{
					CutBuilder.DecoyDel decoy3 = baseCmd3 as CutBuilder.DecoyDel;
					this.BuildDecoyDel(decoy3);
				}
				else if (baseCmd3 is CutBuilder.AlterSrc)
				{
					CutBuilder.AlterSrc alter = baseCmd3 as CutBuilder.AlterSrc;
					this.BuildAlterSrc(alter);
				}
				else if (baseCmd3 is CutBuilder.AlterSet)
				{
					CutBuilder.AlterSet alter2 = baseCmd3 as CutBuilder.AlterSet;
					this.BuildAlterSet(alter2);
				}
				else if (baseCmd3 is CutBuilder.AlterDel)
				{
					CutBuilder.AlterDel alter3 = baseCmd3 as CutBuilder.AlterDel;
					this.BuildAlterDel(alter3);
				}
			}
			base.PushWaitSecond(1f);
			for (int l = 0; l < this.m_WSKLBk.Count; l++)
			{
				this.BuildWSKLBk(this.m_WSKLBk[l].m_Mns);
			}
			for (int m = 0; m < this.m_Dies.Count; m++)
			{
				this.BuildDie(this.m_Dies[m].m_Mns);
			}
			base.PushWait();
		}

		protected Character m_CurrentActor;

		/// <summary>
		/// Set to true by the first AttackWhenIdle or TrapWhenIdle call and never cleared in this
		/// class, so one builder launches at most one projectile.
		/// </summary>
		protected bool m_bActStart;

		protected int m_skillid;
	}
}
