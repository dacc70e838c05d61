/// <summary>
/// The player's monsters, commanders and units for unit editing, as answered by MonsterView.do
/// and filled by ServerUtility.Parse_SIM_MonsterView.
/// </summary>
public class SIM_MonsterView
{
	public SIM_MonsterView()
	{
	}
}
