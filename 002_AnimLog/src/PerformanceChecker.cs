using System;
using UnityEngine;

/// <summary>
/// Logs memory use at points of interest (scene changes, stage loads) to follow leaks.
/// </summary>
public static class PerformanceChecker
{
	/// <summary>Logs the text with the memory the managed heap holds now.</summary>
	public static void PrintMemoryPerformance(string text)
	{
		long total = GC.GetTotalMemory(false);
		Debug.Log(string.Format("{0} GC memory:{1:F2}MB ({2} bytes)", text, total / (1024.0 * 1024.0), total));
	}
}
