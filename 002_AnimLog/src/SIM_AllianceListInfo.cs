/// <summary>
/// An alliance named in a relation list.
/// </summary>
public class SIM_AllianceListInfo
{
	public int		alliance_id;
	public string	name;
}
