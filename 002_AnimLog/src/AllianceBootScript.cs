/*
 * Boot scene for the alliance screens. It reads the one-shot alliance ID and the manage/BBS jump
 * flags from AppGlobal and clears them. It then loads alliance data from a running prefetch, or
 * else by a direct request, and routes to the next scene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceBootScript : MonoBehaviour
{
	public ShopNetAccessScript m_NetAccess;
	protected AllianceNS.CNetAllianceRequest m_NetAllianceRequest = new AllianceNS.CNetAllianceRequest();
	/// <summary>
	/// A value above 0 is written through AppGlobal before the ID is read, overriding whatever ID
	/// was set.
	/// </summary>
	public int			m_DebugAllianceID = -1;

	/// <summary>
	/// Waits until the prefetch is no longer BUSY, takes its result and resets the prefetch.
	/// </summary>
	IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {
			yield return null;
		}
		m_NetAllianceRequest = CAllianceBootPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator coStart()
	{
		if(m_DebugAllianceID > 0)
		{
			AppGlobal.SetAllianceID(m_DebugAllianceID, "AllianceReboot");
		}
		
		AppGlobal.RecvAllianceID(ref AllianceContextScript.s_AllianceID, ref AllianceContextScript.s_SceneFrom);
		// Cleared after reading, so that a later boot does not reuse the same ID or scene name.
		AppGlobal.SetAllianceID(-1, string.Empty);
		bool bJumpManage = false;
		AppGlobal.GetAllianceManageJump(ref bJumpManage);
		AppGlobal.SetAllianceManageJump(false);
		bool bJumpBBS = false;
		AppGlobal.GetAllianceBBSJump(ref bJumpBBS);
		AppGlobal.SetAllianceBBSJump(false);

		// A prefetch that is running or done takes priority over a direct request.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE) {
			yield return StartCoroutine (WaitPrefetch ());
		} else if (m_NetAccess) {
			m_NetAllianceRequest.Init (AllianceContextScript.s_AllianceID);
			yield return StartCoroutine (m_NetAccess.Access (m_NetAllianceRequest));
		}
		// On a load error the code prefetches and loads the City scene instead.
		if ( m_NetAllianceRequest.IsError() == true ) {
			CNetworkPrefetch.instance.Prefetch("City");
			SceneManager.LoadLevel("City");
			yield break;
		}

		AllianceContextScript.s_SIMAlliance	= m_NetAllianceRequest.ResponseData.data;
		// For the player's own alliance, the manage jump wins over the BBS jump; any other
		// alliance gets the others' top scene.
		if (m_NetAllianceRequest.ResponseData.data.is_my_alliance != 0) {
			if(bJumpManage == true)
			{
				SceneManager.LoadLevel("AllianceManage");
			}
			else
			{
				if(bJumpBBS == true)
				{
					SceneManager.LoadLevel("AllianceBBS_TOP");
				}
				else
				{
					SceneManager.LoadLevel ("AllianceTOP");
				}
			}
		}
		else {
			SceneManager.LoadLevel ("AllianceTOPOthers");
		}
	}

	void Start()
	{
		StartCoroutine(this.coStart());
	}
}
