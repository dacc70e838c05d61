/// <summary>
/// The boss class used by ACT_ENB_JOB.DULLA (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossDulla : CActEnemyBoss
{
	public CActEnemyBossDulla(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
