using System.Runtime.InteropServices;

/// <summary>
/// Head of every action game event: which event, its flags, the player who sent it and a unique number.
/// The event's own data (ActEvent_NAME) follows it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class ActEventBase
{
	public	ACT_EVENT		id;
	public	ACT_EVENT_FLAG	flag;
	public	int				send_player_id;
	public	uint				unique_id;
}
