/// <summary>
/// What an AI makes of its HP before attacking.
/// </summary>
public enum ACT_AI_HP
{
	OK,
}
