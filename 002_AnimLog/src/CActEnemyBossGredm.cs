/// <summary>
/// The boss class used by ACT_ENB_JOB.GREDM (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossGredm : CActEnemyBoss
{
	public CActEnemyBossGredm(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
