using UnityEngine;

/// <summary>
/// The base list of the right-hand city menu: besides the city's own bases it holds the tasks
/// running in the player's other cities, which City hands over after each city load.
/// </summary>
public class BaseListScript : UIInfoBaseListProxy
{
	protected SIM_OtherCityTask[]	m_OtherTask = null;

	public void ClearTaskAll()
	{
		m_OtherTask = null;
	}

	public void SetOtherTask(SIM_OtherCityTask[] tasks)
	{
		m_OtherTask = tasks;
	}
}
