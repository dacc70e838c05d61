/// <summary>
/// Territory kinds, as the type of a profile's territory (SIM_ProfileTerriory.SIM_ProfileTerrioryField.type).
/// </summary>
public class TerritoryData
{
	public enum Type
	{
		TOWN,			// 街
		TOWN_MAIN,		// 本拠の街
		TOWN_SMALL,		// 小さな街
	}
}
