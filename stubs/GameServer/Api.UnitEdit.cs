// Stand-in for the game's server: the unit edit area (the commander awakening menu).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	// Unit edit: the commander awakening menu. The commanders, DP, awake items and the price and
	// rate of an awakening are the account's shop state (Api.Shop.cs), which CommanderAwakeExec.do
	// changes.
	public static partial class Api
	{
		// CP is always 0; every commander costs the same DP at the same rate, and no CP price or
		// retry is offered.
		[Route("CommanderAwakeList.do")]
		static Dictionary<string, object> UnitEditCommanderAwakeList(Call c)
		{
			var a = ShopA(c);
			return Ok().With("user_cp", 0).With("user_dp", a.Dp)
				.With("awake_item", a.AwakeItems.ToList())
				.With("commanders_awake", a.Commanders.Select(x => (object)new Dictionary<string, object>
				{
					{ "u_id", x.Uid }, { "cp", 0 }, { "dp", a.AwakeDp }, { "rate_cp", 0 }, { "rate_dp", a.AwakeRate }, { "can_retry_cp", 0 }, { "retry_cp", 0 },
				}).ToList())
				.With("commanders", a.Commanders.Select(x => (object)ShopCommanderJson(x)).ToList());
		}
	}
}
