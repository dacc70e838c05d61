/// <summary>
/// The boss class used by ACT_ENB_JOB.GLIZM and GLIZR (see ActMain's choice of class by job).
/// </summary>
public class CActEnemyBossGlizm : CActEnemyBoss
{
	public CActEnemyBossGlizm(ACT_ENB_AI ai_id, int idx) : base(ai_id, idx)
	{
	}
}
