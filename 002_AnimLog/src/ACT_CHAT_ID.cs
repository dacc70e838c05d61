/// <summary>
/// The fixed chat messages, one for each chat button.
/// </summary>
public enum ACT_CHAT_ID
{
	CHAT_1,
	CHAT_2,
	CHAT_3,
	CHAT_4,
	CHAT_5,
}
