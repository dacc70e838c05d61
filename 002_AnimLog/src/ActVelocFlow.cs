/// <summary>
/// Drag-to-move state of a player: how far the stick is dragged and the speed it gives now.
/// </summary>
public class ActVelocFlow
{
	public	float	m_drag_len	= 0.0f;
	public	float	m_now_speed	= 0.0f;
}
