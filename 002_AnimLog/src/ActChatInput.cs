using UnityEngine;

/// <summary>
/// The chat phrases of the action game: each of the player's phrase slots keeps the text the
/// player set (PlayerPrefs "ACT_CHAT_n"), or the game's own text for that slot.
/// </summary>
public class ActChatInput
{
	public static string GetChatMessage(ACT_CHAT_ID id)
	{
		string key = "ACT_CHAT_" + (int)id;
		return PlayerPrefs.GetString(key, MLTable.GetString(key));
	}
}
