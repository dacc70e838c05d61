/*
 * Navigation for alliance sub-apps: return to the alliance reboot scene, jump to the map field
 * derived from coordinates, or open another alliance's boot scene.
 */
using UnityEngine;

/// <summary>
/// 連合サブアプリのベース
/// </summary>
[AddComponentMenu("")]
public class AllianceSubAppBaseScript : AllianceAppBaseScript
{
	public void TapReturn()
	{
		NextScene("AllianceReboot");
	}
	
	public	void ToField(int lx, int ly)
	{
		int id = ServerUtility.GetMapFieldId(lx, ly);
		AppGlobal.fieldJumpID = id;
		NextScene("Map");
	}
	
	public	void ToSlave(int alliance_id)
	{
		AppGlobal.SetAllianceID(alliance_id, "AllianceBoot");
		NextScene("AllianceBoot");
	}
}
