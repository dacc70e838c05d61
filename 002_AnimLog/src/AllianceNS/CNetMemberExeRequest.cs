namespace AllianceNS
{
	/// <summary>
	/// Request that acts on one member picked from a member menu; Init sets that member's user id.
	/// </summary>
	public abstract class CNetMemberExeRequest : Shop.INetAccessRequest
	{
		protected int m_user_id = -1;

		public void Init(int user_id)
		{
			m_user_id = user_id;
		}
	}
}
