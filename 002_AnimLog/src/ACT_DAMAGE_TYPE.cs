/// <summary>
/// How a hit landed, as shown with its damage.
/// </summary>
public enum ACT_DAMAGE_TYPE
{
	NORMAL,
	MISS,
	KAWARIMI,
	CRITICAL,
	WEEK_CRITICAL,
	WEEK,
}
