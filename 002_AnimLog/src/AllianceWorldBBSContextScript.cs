using UnityEngine;

/// <summary>
/// Carries the thread chosen on the world board (AllianceWorldBBS_TopBBSScript) into the thread
/// and writing scenes.
/// </summary>
[AddComponentMenu("")]
public static class AllianceWorldBBSContextScript
{
	public static SIM_AllianceWorldBbs.Thread s_Thread;		// 選択中のスレッド
}
