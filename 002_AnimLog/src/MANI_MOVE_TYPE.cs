/// <summary>
/// Moves a manipulated character can be told to make.
/// </summary>
public enum MANI_MOVE_TYPE
{
	STOP,
	WALK_LEFT,
	WALK_RIGHT,
	WALK_BACK,
}
