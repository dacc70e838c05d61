/// <summary>
/// The boss class used by ACT_ENB_JOB.TITAN (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossTitan : CActEnemyBoss
{
	public CActEnemyBossTitan(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
