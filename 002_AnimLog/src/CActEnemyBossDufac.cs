/// <summary>
/// The boss class used by ACT_ENB_JOB.DUFAC (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossDufac : CActEnemyBoss
{
	public CActEnemyBossDufac(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
