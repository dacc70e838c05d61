using UnityEngine;

[AddComponentMenu("")]
public static class AllianceContextScript
{
	// relation_type / master_relation_type of an alliance; 0 is no relation.
	public enum RelationType
	{
		NONE = 0,
	}

	public static string		s_SceneFrom;				//前シーン
	public static SIM_Alliance	s_SIMAlliance;
	/// <summary>
	/// -1 means no alliance id was given.
	/// </summary>
	public static int			s_AllianceID = -1;
}
