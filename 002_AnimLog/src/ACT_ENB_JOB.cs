/// <summary>
/// Boss kinds; NONE is no boss.
/// </summary>
public enum ACT_ENB_JOB
{
	NONE = -1,
	MINOB,
	MINOR,
	GLIZM,
	GLIZR,
	BLUED,
	RED_D,
	DARKD,
	DARKR,
	DULLA,
	DUFAC,
	GREDM,
	TITAN,
	NUM,
}
