/// <summary>
/// One treasure entry, looked up by id with AppGlobal.GetTreasureData.
/// </summary>
public class SIM_TreasureData
{
	public int	id;		// お宝ID
}
