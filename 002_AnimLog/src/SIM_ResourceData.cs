/// <summary>
/// The player's resources as the server reports them: the three field resources with their
/// growth, the shared storage cap, crystals, CP and DP.
/// </summary>
public class SIM_ResourceData
{
	/// <summary>
	/// One field resource: the stock now, the growth per hour and the bonus growth on top.
	/// </summary>
	public class Shigen
	{
		public double	now;		// 現在量
		public double	inc;		// 増加量
		public double	inc_bonus;	// ボーナス増加量
	}

	public Shigen	wood	= new Shigen();		// 木材
	public Shigen	stone	= new Shigen();		// 石材
	public Shigen	iron	= new Shigen();		// 鉄
	public int		shigen_max;					// 資源の保管上限(三種共通)
	public int		crystal;					// クリスタル
	public int		cp;							// CP (cp_buy + cp_free)
	public int		cp_buy;						// 購入したCP
	public int		cp_free;					// 無償CP
	public int		dp;							// DP
	public double	client_wait;				// 次の通信までの待ち秒数

	public SIM_ResourceData()
	{
	}

	/// <summary>
	/// Copies every value from src. The three resources are copied into this object's own
	/// instances, so later changes to src do not show here. A null resource in src leaves the
	/// matching one unchanged.
	/// </summary>
	public void CopyFrom(SIM_ResourceData src)
	{
		if (src == null) return;

		copyShigen(src.wood,	wood);
		copyShigen(src.stone,	stone);
		copyShigen(src.iron,	iron);
		shigen_max	= src.shigen_max;
		crystal		= src.crystal;
		cp			= src.cp;
		cp_buy		= src.cp_buy;
		cp_free		= src.cp_free;
		dp			= src.dp;
		client_wait	= src.client_wait;
	}

	private static void copyShigen(Shigen src, Shigen dst)
	{
		if (src == null) return;
		dst.now			= src.now;
		dst.inc			= src.inc;
		dst.inc_bonus	= src.inc_bonus;
	}
}
