/// <summary>
/// One row of the personal defeat ranking; the reply's rows are not read, so a row has no
/// values.
/// </summary>
public class SIM_RankingTypePersonalDefeatData
{
}
