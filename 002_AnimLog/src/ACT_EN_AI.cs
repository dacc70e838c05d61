/// <summary>
/// Enemy AI kinds; NONE is no AI.
/// </summary>
public enum ACT_EN_AI
{
	NONE = -1,
	GOBFI,		//	goblin fighter
	NUM,
}
