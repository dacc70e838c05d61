/*
 * Turns the queued commands into a damage cut, in list order. Each Damage or RDamage command
 * yields a hit, a message, a reaction and a type effect. Buffs, heals, fails, messages and misses
 * go to the base helpers. After a 1.2 wait it adds the WSKLBk and die entries, so those follow
 * every command. An empty command list produces nothing, not even the paragraph.
 */
using System;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	public class AnimLogScriptBuilderCutDamageTypeScript : CutBuilder
	{
		/// <summary>
		/// Passes -1 as the base attack type. The damage type given here is stored and placed on
		/// every DamageTypeEffect this builder adds.
		/// </summary>
		public AnimLogScriptBuilderCutDamageTypeScript(AnimLog.Script.Cut cut, Color color, int damage_type) : base(-1, cut, color)
		{
			this.m_DamageType = damage_type;
		}

		/// <summary>
		/// The normal flag chooses the template: Damage commands pass true (string 3376) and
		/// RDamage commands pass false (string 3377). [VALUE_01] becomes the damage number, so 40
		/// gives "40". The second message part is m_HC in parentheses, so an m_HC of 12 gives
		/// "(12)".
		/// </summary>
		public void BuildDamage(CutBuilder.BaseDamage dam, bool normal)
		{
			AnimLog.Script.DamageHit damagehit = new AnimLog.Script.DamageHit();
			this.m_CurrentCut.m_Actions.Add(damagehit);
			damagehit.m_Who.m_Side = dam.m_Mns.m_Side;
			damagehit.m_Who.m_Pos = dam.m_Mns.m_Pos;
			// The hit takes the damage's own type, while the effect below takes this builder's
			// m_DamageType.
			damagehit.m_Type = dam.m_Type;
			damagehit.m_Rate = dam.m_DamageRate;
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
			AnimLog.Script.DamageTypeEffect damageTypeEffect = new AnimLog.Script.DamageTypeEffect();
			this.m_CurrentCut.m_Actions.Add(damageTypeEffect);
			damageTypeEffect.m_Who.m_Side = dam.m_Mns.m_Side;
			damageTypeEffect.m_Who.m_Pos = dam.m_Mns.m_Pos;
			damageTypeEffect.m_Type = this.m_DamageType;
		}

		/// <summary>
		/// True when at least one command is queued; Build uses it to skip the whole cut.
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
			base.PushParagraph();
			base.PushWaitSecond(0.25f);
			for (int i = 0; i < this.m_Commands.Count; i++)
			{
				// Commands of kinds not listed in this chain, such as trap, decoy or alter
				// commands, produce no output in this builder.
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
			}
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

		protected int m_DamageType;
	}
}
