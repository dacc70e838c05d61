/// <summary>
/// Holds a list of monsters, each paired with an integer obtained flag.
/// </summary>
public class SIM_ShopPackGachaList
{
	public SIM_GachaListMonster[] monsters;

	public class SIM_GachaListMonster
	{
		public SIM_Monster monster;
		public int obtained;
	}
}
