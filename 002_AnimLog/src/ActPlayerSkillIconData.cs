/// <summary>
/// A skill icon: the resource path of its model.
/// </summary>
public class ActPlayerSkillIconData
{
	public	string	icon_name;

	public ActPlayerSkillIconData(string _icon_name)
	{
		icon_name = _icon_name;
	}
}
