/// <summary>
/// News counters sent with the town and field-map replies. AppGlobal keeps the user ranking,
/// the alliance ranking and the new arrivals shown in the news.
/// </summary>
public class SIM_News
{
	public class Ranking
	{
		public Ranking() {}
	}

	public class NewArrivals
	{
		public NewArrivals() {}
	}

	public SIM_News() {}
}
