/// <summary>
/// How an effect is placed: NONE follows the position only; ZURASU2 and ZURASU3 are shifted
/// placements, ANIM and ANIM2 follow the animation; ZURASU3 and ANIM2 stay where they started.
/// </summary>
public enum ACT_EFF_NODE
{
	NONE,
	ZURASU2,
	ZURASU3,
	ANIM,
	ANIM2,
}
