/// <summary>
/// The skit (character dialogue) state sent with the town and field-map replies ("skit"),
/// handed to the UI together with the quest data.
/// </summary>
public class SIM_SkitData
{
	public SIM_SkitData()
	{
	}
}
