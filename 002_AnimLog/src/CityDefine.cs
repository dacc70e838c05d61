/// <summary>
/// City constants.
/// </summary>
public class CityDefine
{
	/// <summary>
	/// Fortress kinds built on a field. AppGlobal maps them to tile ids 6000, 6100, 6200, 6300 and
	/// 6400 in this order; the field-map detail lists the five build counts in the same order.
	/// </summary>
	public enum FORTRESS_TYPE
	{
		WOOD,		// 6000
		FABER,		// 6100
		BARRACK,	// 6200
		WINERY,		// 6300
		OGRE,		// 6400
	}
}
