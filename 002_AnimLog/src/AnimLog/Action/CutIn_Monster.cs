/*
 * Shows the group's cut-in image with the name of skill m_SkillID, laid out for m_Side. Without a
 * group, nothing is shown and the action ends at once.
 */
namespace AnimLog.Action
{
/// <summary>
/// モンスタースキルのカットイン：陣のカットイン画像とスキル名。
/// </summary>
public class CutIn_Monster : CutIn
{
	public AnimLogGroupMonsterScript m_Group;
	public int m_SkillID;
	public Report.BTL_SIDE_KIND m_Side;

	public CutIn_Monster() {
	}

	public override void Start()
	{
		if(m_Group == null) return;

		Show(m_Group.GetCutInInstance(), AppGlobal.GetMonsterSkill(m_SkillID).name, m_Side);
	}
}

} // end namespace AnimLog.Action
