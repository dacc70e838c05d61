/// <summary>
/// The units that can march from the field map, as answered by MonsterViewMini.do and filled
/// by ServerUtility.Parse_SIM_MonsterViewMini.
/// </summary>
public class SIM_MonsterViewMini
{
	public SIM_MonsterViewMini()
	{
	}
}
