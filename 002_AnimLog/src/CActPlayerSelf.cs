/// <summary>
/// The player of this client, moved by the pad.
/// </summary>
public class CActPlayerSelf : CActPlayer
{
	public CActPlayerSelf(int idx) : base(idx)
	{
		m_chara_type = ACT_CHARA_TYPE.PLAYER;
	}
}
