/*
 * Holds six signed-byte _s/_e pairs (cancel, can_atk, attack, armor, muteki, ang_lock) and moves
 * them through a TextWriter or TextReader using the WriteSByte/ReadSByte calls that the
 * ActBinaryData overrides rely on. TextWrite and TextRead walk the twelve fields in one identical
 * fixed order, so a record written by one can be read back by the other.
 */
using UnityEngine;

using System.Xml.Serialization;
using System.IO;
using System;

[System.Serializable]
public class ActMotionPlayerParts : ActBinaryData
{
	public	sbyte	cancel_s;
	public	sbyte	cancel_e;
	public	sbyte	can_atk_s;
	public	sbyte	can_atk_e;
	public	sbyte	attack_s;
	public	sbyte	attack_e;
	public	sbyte	armor_s;
	public	sbyte	armor_e;
	public	sbyte	muteki_s;
	public	sbyte	muteki_e;
	public	sbyte	ang_lock_s;
	public	sbyte	ang_lock_e;

	/// <summary>
	/// Leaves all twelve fields at zero.
	/// </summary>
	public	ActMotionPlayerParts(){}
	public	ActMotionPlayerParts( sbyte _cancel_s,sbyte _cancel_e,
								  sbyte _can_atk_s,sbyte _can_atk_e,
								  sbyte _attack_s,sbyte _attack_e,
								  sbyte _armor_s,sbyte _armor_e,
								  sbyte _muteki_s,sbyte _muteki_e,
								  sbyte _ang_lock_s,sbyte _ang_lock_e )
	{
		cancel_s	= _cancel_s;
		cancel_e	= _cancel_e;
		can_atk_s	= _can_atk_s;
		can_atk_e	= _can_atk_e;
		attack_s	= _attack_s;
		attack_e	= _attack_e;
		armor_s		= _armor_s;
		armor_e		= _armor_e;
		muteki_s	= _muteki_s;
		muteki_e	= _muteki_e;
		ang_lock_s	= _ang_lock_s;
		ang_lock_e	= _ang_lock_e;
	}
	
	/// <summary>
	/// The write order here must stay in step with TextRead. Adding, removing or reordering a field
	/// on one side only shifts every later value when the data is read back.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteSByte( cancel_s );
		tw.WriteSByte( cancel_e );
		tw.WriteSByte( can_atk_s );
		tw.WriteSByte( can_atk_e );
		tw.WriteSByte( attack_s );
		tw.WriteSByte( attack_e );
		tw.WriteSByte( armor_s );
		tw.WriteSByte( armor_e );
		tw.WriteSByte( muteki_s );
		tw.WriteSByte( muteki_e );
		tw.WriteSByte( ang_lock_s );
		tw.WriteSByte( ang_lock_e );
	}
	
	/// <summary>
	/// Reads the fields in exactly the order TextWrite emits them, one signed byte each.
	/// </summary>
	public override void TextRead(TextReader tr)
	{
		cancel_s	= tr.ReadSByte();
		cancel_e	= tr.ReadSByte();
		can_atk_s	= tr.ReadSByte();
		can_atk_e	= tr.ReadSByte();
		attack_s	= tr.ReadSByte();
		attack_e	= tr.ReadSByte();
		armor_s		= tr.ReadSByte();
		armor_e		= tr.ReadSByte();
		muteki_s	= tr.ReadSByte();
		muteki_e	= tr.ReadSByte();
		ang_lock_s	= tr.ReadSByte();
		ang_lock_e	= tr.ReadSByte();
	}
}
