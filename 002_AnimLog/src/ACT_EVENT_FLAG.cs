/// <summary>
/// Flags of an event: SEND is one to pass to the other players.
/// </summary>
public enum ACT_EVENT_FLAG
{
	NONE,
	SEND,
}
