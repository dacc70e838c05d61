/// <summary>
/// How a skill's number is applied: as a rate parameter or as a whole number.
/// </summary>
public enum ACT_SKILL_NUM_TYPE
{
	PARAM,
	SEISUU,
}
