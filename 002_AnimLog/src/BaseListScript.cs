using UnityEngine;

/// <summary>
/// The base list of the right-hand city menu: the tasks running at the player's other bases, which
/// City hands over after each city load, one row a task (what runs, where, and the time left).
/// </summary>
public class BaseListScript : UIInfoBaseListProxy
{
	protected SIM_OtherCityTask[]	m_OtherTask = null;

	public void ClearTaskAll()
	{
		m_OtherTask = null;
		m_ScrollList.ClearList(true);
	}

	public void SetOtherTask(SIM_OtherCityTask[] tasks)
	{
		m_OtherTask = tasks;
		m_ScrollList.ClearList(true);
		if (m_OtherTask == null)
		{
			return;
		}
		foreach (SIM_OtherCityTask task in m_OtherTask)
		{
			AddTitle(string.Format("{0} ({1},{2}) {3}", task.name, task.lx, task.ly,
				ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(task.tm))));
		}
	}
}
