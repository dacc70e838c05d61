/// <summary>
/// The jobs the player can choose from (by job id).
/// </summary>
public class SIM_JobSelectListData
{
	public int[]	jobs;		// 選べる職業ID
}
