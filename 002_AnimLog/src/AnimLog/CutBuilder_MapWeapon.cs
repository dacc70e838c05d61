/*
 * Builds a map weapon cut. Each Push call adds a paragraph with a message from template 3463,
 * where [WEAPON_01] gets Report.WeaponName(type) and [VALUE_01] gets the value. It then adds an
 * indent, a MapWeapon action with the same type and value, and a wait.
 */
using System;
using AnimLog.Script;
using UnityEngine;

namespace AnimLog
{
	public class CutBuilder_MapWeapon : CutBuilder_CutIn
	{
		public CutBuilder_MapWeapon(int attack_type, AnimLog.Script.Cut cut, Color color, Character actor) : base(attack_type, cut, color, actor)
		{
		}

		public void Push(int type, int val)
		{
			base.PushParagraph();
			string @string = MLTable.GetString(3463);
			@string = @string.Replace("[WEAPON_01]", Report.WeaponName(type));
			@string = @string.Replace("[VALUE_01]", val.ToString());
			base.PushMessage(@string);
			base.PushIndent();
			AnimLog.Script.MapWeapon mapWeapon = new AnimLog.Script.MapWeapon();
			this.m_CurrentCut.m_Actions.Add(mapWeapon);
			mapWeapon.m_Type = type;
			mapWeapon.m_Value = val;
			base.PushWait();
		}
	}
}
