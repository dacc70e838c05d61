/// <summary>
/// Holds one page of slave alliances for the manage screen: page and page_max for paging, plus one
/// Slave entry per listed alliance.
/// </summary>
public class SIM_AllianceManageSlave
{
	public class Slave
	{
		public int		idx;
		public int		alliance_id;
		public string	name;
		public int		level;
		public int		member_num;
		public int		material;
		public int		lx;
		public int		ly;
		public int		field_id;
		public int		nation;
	}

	public int			page;
	public int			page_max;
	public Slave[]		slaves;
}
