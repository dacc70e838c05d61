/*
 * Loads the alliance data on scene start and routes to the right alliance scene. If a prefetch is
 * in progress or finished, it waits and adopts the prefetched request; otherwise it requests the
 * alliance by id. On error it prefetches and loads City. Otherwise it caches the data globally and
 * loads AllianceTOP for the user's own alliance or AllianceTOPOthers for any other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceRebootScript : MonoBehaviour
{
	// Member
	
	// It references it from the Inspector
	public ShopNetAccessScript m_NetAccess;
	protected CNetAllianceRequest m_NetAllianceRequest = new CNetAllianceRequest();
	
	// Method
	void
	Start()
	{
		StartCoroutine(coStart());
	}
	
	IEnumerator
	coStart()
	{
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE) {
			yield return StartCoroutine(WaitPrefetch());
		}
		else {
			if (m_NetAccess) {
				m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
				yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
			}
		}

		if (m_NetAllianceRequest.IsError() == true) {
			CNetworkPrefetch.instance.Prefetch("City");
			SceneManager.LoadLevel("City");
			yield break;
		}
		
		AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;
		
		if (m_NetAllianceRequest.ResponseData.data.is_my_alliance != 0) {
			SceneManager.LoadLevel("AllianceTOP");
		}
		else {
			SceneManager.LoadLevel("AllianceTOPOthers");
		}
	}

	IEnumerator
	WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {
			yield return null;
		}
		m_NetAllianceRequest = CAllianceRebootPrefetch.s_Result;
		CommonPrefetch.Reset();
	}	
}
