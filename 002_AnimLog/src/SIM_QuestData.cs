/// <summary>
/// The quest state sent with the town and field-map replies ("quest"), handed to the UI as is.
/// </summary>
public class SIM_QuestData
{
	public SIM_QuestData()
	{
	}
}
