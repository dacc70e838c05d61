/// <summary>
/// Holds the display states that the card lists name by alias (UnitEditCardsFile,
/// UnitEditCommanderData); no value of them is used yet.
/// </summary>
public class UnitFormationEditor
{
	public enum CommanderDisplayState
	{
	}

	public enum MonsterListDisplayState
	{
	}
}
