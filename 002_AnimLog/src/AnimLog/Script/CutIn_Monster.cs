/*
 * Script data: the stage position of the group and its skill ID.
 */
namespace AnimLog.Script
{
	/** モンスタースキルのカットイン */
	public class CutIn_Monster : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public int				m_SkillID;
	}
}
