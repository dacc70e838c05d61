using UnityEngine;

/// <summary>
/// The "now connecting" indicator shown while the game waits for the server. Start shows it and
/// Stop hides it; they do not nest, so one Stop hides it whatever number of Starts came before.
/// </summary>
public static class IndicatorView
{
	private static bool s_IsShow = false;

	public static void Start()
	{
		if (!s_IsShow)
		{
			s_IsShow = true;
			Debug.Log("IndicatorView: show");
		}
	}

	public static void Stop()
	{
		if (s_IsShow)
		{
			s_IsShow = false;
			Debug.Log("IndicatorView: hide");
		}
	}
}
