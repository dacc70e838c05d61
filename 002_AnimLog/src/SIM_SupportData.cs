/// <summary>
/// The support troops ("support") sent with the town and field-map replies, one entry a plate
/// in the support window.
/// </summary>
public class SIM_SupportData
{
	/// <summary>
	/// One support entry.
	/// </summary>
	public class Support
	{
	}

	public Support[]	supports = new Support[0];	// 支援兵リスト (無いときは空)

	public SIM_SupportData()
	{
	}
}
