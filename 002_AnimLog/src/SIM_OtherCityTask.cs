/// <summary>
/// One task running in another of the player's cities ("other_town_task" list), shown in the
/// base list.
/// </summary>
public class SIM_OtherCityTask
{
	public SIM_OtherCityTask()
	{
	}
}
