/*
 * Numbers monster races from 0 to 8; MAX is 9, the count of races.
 */
using UnityEngine;

public class MonsterRaceDef
{
	public const int INSECT = 0;
	public const int BEAST = 1;
	public const int DEMIHUMAN = 2;
	public const int UNDEAD = 3;
	public const int SPIRIT = 4;
	public const int CRYPTID = 5;
	public const int GIANT = 6;
	public const int DEVIL = 7;
	public const int DRAGON = 8;
	public const int MAX = 9;
}
