/*
 * Builds a recovery cut. It opens with a 0.25 wait, then the subclass cut-in hook and a wait. It
 * then adds a message and a Heal action for each entry in m_Heals, then a miss for each entry in
 * m_Misses, and closes with a 1.2 wait.
 */
using System;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	public class AnimLogScriptBuilderCutBaseRecoverScript : CutBuilder
	{
		public AnimLogScriptBuilderCutBaseRecoverScript(AnimLog.Script.Cut cut) : base(0, cut, Color.white)
		{
		}

		/// <summary>
		/// The base version returns an empty template, so subclasses override it to supply the text
		/// that BuildHeal fills in.
		/// </summary>
		public virtual string GetRecoverMessage()
		{
			return string.Empty;
		}

		public override void BuildHeal(Character mns, int recover)
		{
			base.PushParagraph();
			string recoverMessage = this.GetRecoverMessage();
			// The placeholders are replaced in turn: [MONSTER_01] gets the character's name and
			// [VALUE_01] gets the recovered amount, so a recover of 30 becomes "30".
			recoverMessage = recoverMessage.Replace("[MONSTER_01]", mns.GetName());
			recoverMessage = recoverMessage.Replace("[VALUE_01]", recover.ToString());
			base.PushMessage(recoverMessage);
			AnimLog.Script.Heal heal = new AnimLog.Script.Heal();
			this.m_CurrentCut.m_Actions.Add(heal);
			heal.m_Who.m_Side = mns.m_Side;
			heal.m_Who.m_Pos = mns.m_Pos;
			heal.m_Recover = recover;
		}

		public virtual void BuildCutIn()
		{
		}

		public override void Build()
		{
			base.PushWaitSecond(0.25f);
			this.BuildCutIn();
			base.PushWait();
			// All heals are built before all misses, whatever order they were recorded in.
			for (int i = 0; i < this.m_Heals.Count; i++)
			{
				this.BuildHeal(this.m_Heals[i].m_Mns, this.m_Heals[i].m_Recover);
			}
			for (int j = 0; j < this.m_Misses.Count; j++)
			{
				this.BuildMiss(this.m_Misses[j].m_Mns);
			}
			base.PushWaitSecond(1.2f);
			base.PushWait();
		}
	}
}
