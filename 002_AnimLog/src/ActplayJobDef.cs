public class ActplayJobDef {

	/// <summary>
	/// Job IDs run from 1 to 6; no job uses 0.
	/// </summary>
	public const int SWORDMAN = 1;		// 剣士
	public const int WARRIOR = 2;		// 戦士
	public const int MAGE = 3;			// 魔術師
	public const int CRELIC = 4;		// 聖司祭
	public const int NINJA = 5;			// 忍者
	public const int SWORDMAN_KING = 6;	// 剣聖
}
