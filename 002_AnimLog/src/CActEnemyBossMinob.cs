/// <summary>
/// The boss class used by ACT_ENB_JOB.MINOB and MINOR (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossMinob : CActEnemyBoss
{
	public CActEnemyBossMinob(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
