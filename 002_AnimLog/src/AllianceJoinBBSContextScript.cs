using UnityEngine;

/// <summary>
/// Carries the thread chosen on the recruitment board (AllianceJoinBBS_TopBBSScript) into the
/// thread and writing scenes.
/// </summary>
[AddComponentMenu("")]
public static class AllianceJoinBBSContextScript
{
	public static SIM_AllianceJoinBbs.Thread s_Thread;		// 選択中のスレッド
}
