/// <summary>
/// The boss class used by ACT_ENB_JOB.BLUED, RED_D, DARKD and DARKR (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossBlued : CActEnemyBoss
{
	public CActEnemyBossBlued(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
