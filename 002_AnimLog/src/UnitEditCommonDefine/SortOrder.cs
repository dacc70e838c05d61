namespace UnitEditCommonDefine
{
	/// <summary>
	/// Upper sorts a key ascending; Lower (the default of SortInfo) descending.
	/// </summary>
	public enum SortOrder
	{
		Upper,			// 昇順
		Lower,			// 降順
	}
}
