/// <summary>
/// The skill icon of each player skill, by ACT_PL_SKILL.
/// </summary>
public class CActPlayerSkillIconData
{
	public static ActPlayerSkillIconData[] s_ActPlayerSkillIconData = {
		new ActPlayerSkillIconData("Model/SkillIcon/sk_job_warri"),		// WARRI_01_ATTACK01
	};
}
