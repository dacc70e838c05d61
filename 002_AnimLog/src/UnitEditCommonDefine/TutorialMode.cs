namespace UnitEditCommonDefine
{
	/// <summary>
	/// The town's tutorial modes that the unit edit screen reads from TutorialInfo.Mode, an int.
	/// </summary>
	public static class TutorialMode
	{
		public const int None = GameDef.TUTORIAL_MODE_NONE;			// チュートリアルなし
		public const int Synth = GameDef.TUTORIAL_MODE_SYNTHESIS;	// 合成チュートリアル
	}
}
