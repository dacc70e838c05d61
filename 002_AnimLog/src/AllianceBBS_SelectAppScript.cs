/*
 * Fades out and then moves to the AllianceBBS_TOP screen when the return tap fires.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceBBS_SelectAppScript : AllianceAppBaseScript
{
	public AllianceBBS_SelectAppScript()
	{}

	/// <summary>
	/// タップ：もどる
	/// </summary>
	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut( "AllianceBBS_TOP"));
	}
}
