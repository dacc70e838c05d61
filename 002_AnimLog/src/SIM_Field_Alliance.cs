/// <summary>
/// An alliance shown on the field map, as read by SimFieldMap.parseAlliance.
/// </summary>
public class SIM_Field_Alliance
{
	public int		alliance_id;			// 同盟ID
	public string	name = string.Empty;	// 同盟名
	public int		is_slave;				// 親同盟フラグ
	public int		nation;					// 国タイプ
	public int		relation_type;			// 同盟関係該当フラグ
	public int		is_relation;			// 同盟関係フラグ

	public SIM_Field_Alliance()
	{
	}
}
