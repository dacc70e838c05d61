/// <summary>
/// Tutorial modes the shop's reply (Gacha.do "tutorial_mode") can carry, compared with the plain
/// int of the reply. The treasure (first pack draw) tutorial follows the town's modes
/// (GameDef.TUTORIAL_MODE_* and AppGlobal.TUTORIAL_MODE.MODE_UPGRADE).
/// </summary>
public class TUT_MODE_LIST
{
	public const int TUT_MODE_TREASURE = (int)AppGlobal.TUTORIAL_MODE.MODE_UPGRADE + 1;
}
