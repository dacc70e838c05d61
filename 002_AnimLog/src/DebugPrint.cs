using UnityEngine;

/// <summary>
/// Debug text for the action game's debug display; there is no screen overlay here, so each line
/// goes to the log.
/// </summary>
public static class DebugPrint
{
	/// <summary>Draws one line of debug text.</summary>
	public static void Draw(string text)
	{
		Debug.Log("[DebugPrint] " + text);
	}

	/// <summary>Draws an empty line, separating one block of debug text from the next.</summary>
	public static void Draw()
	{
		Draw(string.Empty);
	}
}
