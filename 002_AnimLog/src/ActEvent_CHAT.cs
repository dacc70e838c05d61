using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Event CHAT: A player sends a chat phrase.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ActEvent_CHAT
{
	public	int	player_idx;
	public	ACT_CHAT_ID	chat_id;
}
