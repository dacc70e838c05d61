/// <summary>
/// Which tutorial the action game runs in: none, the job one, or the king one.
/// </summary>
public enum ACT_TUTRIAL_MODE
{
	NONE,
	JOB,
	KING,
}
