/// <summary>
/// A player of another client, moved by the events its owner sends.
/// </summary>
public class CActPlayerFriend : CActPlayer
{
	public CActPlayerFriend(int idx) : base(idx)
	{
	}
}
