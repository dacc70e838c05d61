using UnityEngine;

/// <summary>
/// Power saving of the device: during the action game the screen must not go to sleep; outside
/// it the system's setting applies again.
/// </summary>
public class EconomyMode
{
	public	static	bool	s_action = false;		// アクション中

	public static void onAction(bool flag)
	{
		s_action = flag;
		Screen.sleepTimeout = (flag ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting);
	}
}
