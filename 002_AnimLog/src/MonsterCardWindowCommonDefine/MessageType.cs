namespace MonsterCardWindowCommonDefine
{
	/// <summary>
	/// The messages MonsterCardMessageWindowScript can show: the first and the second (last)
	/// confirmation before a skill is deleted.
	/// </summary>
	public enum MessageType
	{
		Delete1,
		Delete2,
	}
}
