/*
 * Builds a single-pass cut from m_Commands, in list order, with no projectile. Each damage adds a
 * hit, a message and a reaction. Every other listed kind, including trap, decoy and alter
 * commands, goes to the base helpers. After a 1.2 wait it adds the WSKLBk and die entries. An
 * empty command list produces nothing at all.
 */
using System;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	public class CutBuilder_MSmn : CutBuilder
	{
		/// <summary>
		/// Passes -1 as the base attack type and keeps the actor given by the caller.
		/// </summary>
		public CutBuilder_MSmn(AnimLog.Script.Cut cut, Color color, Character actor) : base(-1, cut, color)
		{
			this.m_CurrentActor = actor;
		}

		/// <summary>
		/// Unlike the ranged builder, this adds the hit, message and reaction together, and the hit
		/// takes the damage's own m_Type. Damage commands pass true (template 3376) and RDamage
		/// commands pass false (template 3377). An m_HC of 7 gives the second part "(7)".
		/// </summary>
		public void BuildDamage(CutBuilder.BaseDamage dam, bool normal)
		{
			AnimLog.Script.DamageHit damageHit = new AnimLog.Script.DamageHit();
			this.m_CurrentCut.m_Actions.Add(damageHit);
			damageHit.m_Who.m_Side = dam.m_Mns.m_Side;
			damageHit.m_Who.m_Pos = dam.m_Mns.m_Pos;
			damageHit.m_Type = dam.m_Type;
			damageHit.m_Rate = dam.m_DamageRate;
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
		/// True when any command is queued; when it is false, Build returns before even the
		/// paragraph.
		/// </summary>
		private bool ExistAction()
		{
			return this.m_Commands.Count > 0;
		}

		public override void Build()
		{
			if (!this.ExistAction())
			{
				return;
			}
			// The paragraph and the 0.25 wait open the cut only when there are commands.
			base.PushParagraph();
			base.PushWaitSecond(0.25f);
			// Each command is built at its place in the list, so [TrapSet, Damage] adds the trap
			// before the hit; kinds not in this chain are skipped.
			for (int i = 0; i < this.m_Commands.Count; i++)
			{
				CutBuilder.BaseCmd baseCmd = this.m_Commands[i];
				if (baseCmd is CutBuilder.Damage)
				{
					CutBuilder.Damage dam = baseCmd as CutBuilder.Damage;
					this.BuildDamage(dam, true);
				}
				else if (baseCmd is CutBuilder.RDamage)
				{
					CutBuilder.RDamage dam2 = baseCmd as CutBuilder.RDamage;
					this.BuildDamage(dam2, false);
				}
				else if (baseCmd is CutBuilder.Buffer)
				{
					CutBuilder.Buffer buff = baseCmd as CutBuilder.Buffer;
					this.BuildBuffer(buff);
				}
				else if (baseCmd is CutBuilder.Heal)
				{
					CutBuilder.Heal heal = baseCmd as CutBuilder.Heal;
					this.BuildHeal(heal.m_Mns, heal.m_Recover);
				}
				else if (baseCmd is CutBuilder.Fail)
				{
					CutBuilder.Fail fail = baseCmd as CutBuilder.Fail;
					this.BuildFail(fail.m_Mns);
				}
				else if (baseCmd is CutBuilder.Message)
				{
					CutBuilder.Message message = baseCmd as CutBuilder.Message;
					base.PushMessage(message.message);
				}
				else if (baseCmd is CutBuilder.Miss)
				{
					CutBuilder.Miss miss = baseCmd as CutBuilder.Miss;
					this.BuildMiss(miss.m_Mns);
				}
				else if (baseCmd is CutBuilder.TrapSet)
				{
					CutBuilder.TrapSet traps = baseCmd as CutBuilder.TrapSet;
					this.BuildTrapSet(traps);
				}
				else if (baseCmd is CutBuilder.TrapDelete)
				{
					CutBuilder.TrapDelete trapd = baseCmd as CutBuilder.TrapDelete;
					this.BuildTrapDelete(trapd);
				}
				else if (baseCmd is CutBuilder.TrapExec)
				{
					CutBuilder.TrapExec traple = baseCmd as CutBuilder.TrapExec;
					this.BuildTrapExec(traple);
				}
				else if (baseCmd is CutBuilder.DecoySrc)
				{
					CutBuilder.DecoySrc decoy = baseCmd as CutBuilder.DecoySrc;
					this.BuildDecoySrc(decoy);
				}
				else if (baseCmd is CutBuilder.DecoySet)
				{
					CutBuilder.DecoySet decoy2 = baseCmd as CutBuilder.DecoySet;
					this.BuildDecoySet(decoy2);
				}
				else if (baseCmd is CutBuilder.DecoyDel)
				{
					CutBuilder.DecoyDel decoy3 = baseCmd as CutBuilder.DecoyDel;
					this.BuildDecoyDel(decoy3);
				}
				else if (baseCmd is CutBuilder.AlterSrc)
				{
					CutBuilder.AlterSrc alter = baseCmd as CutBuilder.AlterSrc;
					this.BuildAlterSrc(alter);
				}
				else if (baseCmd is CutBuilder.AlterSet)
				{
					CutBuilder.AlterSet alter2 = baseCmd as CutBuilder.AlterSet;
					this.BuildAlterSet(alter2);
				}
				else if (baseCmd is CutBuilder.AlterDel)
				{
					CutBuilder.AlterDel alter3 = baseCmd as CutBuilder.AlterDel;
					this.BuildAlterDel(alter3);
				}
			}
			// The WSKLBk and die entries follow all commands and the 1.2 wait.
			base.PushWaitSecond(1.2f);
			for (int j = 0; j < this.m_WSKLBk.Count; j++)
			{
				this.BuildWSKLBk(this.m_WSKLBk[j].m_Mns);
			}
			for (int k = 0; k < this.m_Dies.Count; k++)
			{
				this.BuildDie(this.m_Dies[k].m_Mns);
			}
			base.PushWait();
		}

		protected Character m_CurrentActor;
	}
}
