/// <summary>
/// Lines of ticker text to show in the information bar.
/// </summary>
public class SIM_Telop
{
	public string[]	telop;		// テロップ
}
