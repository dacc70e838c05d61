using UnityEngine;

/// <summary>
/// The screen fade. BlackOut darkens the screen to black over a time and BlackIn brings the scene
/// back from black; SetBlack and SetClear switch at once and end any fade. A fade runs on the game
/// clock (Time.time), so it ends after its time has passed.
/// </summary>
public static class FadeManager
{
	private const float DEFAULT_FADE_TIME = 0.5f;

	// How dark the screen is: 0 shows the scene, 1 is all black.
	private static float s_FromAlpha = 0f;
	private static float s_ToAlpha = 0f;
	private static float s_StartTime = 0f;
	private static float s_Duration = 0f;

	public static void BlackIn()
	{
		BlackIn(DEFAULT_FADE_TIME);
	}

	/// <summary>Fades from black to the scene over the given seconds.</summary>
	public static void BlackIn(float time)
	{
		startFade(0f, time);
	}

	public static void BlackOut()
	{
		BlackOut(DEFAULT_FADE_TIME);
	}

	/// <summary>Fades from the scene to black over the given seconds.</summary>
	public static void BlackOut(float time)
	{
		startFade(1f, time);
	}

	/// <summary>Makes the screen black at once.</summary>
	public static void SetBlack()
	{
		setAlpha(1f);
	}

	/// <summary>Shows the scene at once.</summary>
	public static void SetClear()
	{
		setAlpha(0f);
	}

	public static bool IsFading()
	{
		return Time.time < s_StartTime + s_Duration;
	}

	/// <summary>How dark the screen is now, from 0 (scene) to 1 (black).</summary>
	private static float GetAlpha()
	{
		if (s_Duration <= 0f)
		{
			return s_ToAlpha;
		}
		return Mathf.Lerp(s_FromAlpha, s_ToAlpha, (Time.time - s_StartTime) / s_Duration);
	}

	private static void startFade(float toAlpha, float time)
	{
		s_FromAlpha = GetAlpha();
		s_ToAlpha = toAlpha;
		s_StartTime = Time.time;
		s_Duration = Mathf.Max(0f, time);
	}

	private static void setAlpha(float alpha)
	{
		s_FromAlpha = alpha;
		s_ToAlpha = alpha;
		s_StartTime = Time.time;
		s_Duration = 0f;
	}
}
