namespace UnitEditCommonDefine
{
	/// <summary>
	/// Step of the tutorial the unit edit screen is in (TutorialInfo.Value); None outside one.
	/// </summary>
	public enum TutorialValue
	{
		None,
		SynthBaseSet,	// 合成: ベースのモンスターを置く
	}
}
