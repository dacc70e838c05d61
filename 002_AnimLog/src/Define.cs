/// <summary>
/// Shared constants of the battle reports.
/// </summary>
public class Define
{
	/// <summary>
	/// Unit slots as bits of a posmask: P1 to P3 the front row (up, centre, down), P4 to P6 the
	/// back row.
	/// </summary>
	public enum POS : byte
	{
		P1 = 1 << 0,
		P2 = 1 << 1,
		P3 = 1 << 2,
		P4 = 1 << 3,
		P5 = 1 << 4,
		P6 = 1 << 5,
	}

	/// <summary>
	/// Battle result (battle_result): any non-zero value is a win.
	/// </summary>
	public enum WINLOSE
	{
		Lose = 0,
		Win = 1,
	}
}
