/// <summary>
/// Result of a run handed back to the host: cleared or not, and the items taken.
/// </summary>
public class ActResultParam
{
	public	bool	is_clear	= false;
	public	int		item_count	= 0;
}
