/// <summary>
/// Data for the epilogue shown at the end of a season, kept in AppGlobal.EpilogueData until the
/// epilogue scene reads it.
/// </summary>
public class SIM_EpiloguePlay
{
	public SIM_EpiloguePlay()
	{
	}
}
