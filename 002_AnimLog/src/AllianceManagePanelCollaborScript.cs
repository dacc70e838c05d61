/*
 * MonoBehaviour whose Start and Update bodies are empty, so attaching it adds no behaviour beyond
 * being a component.
 */
using AllianceNS;
using UnityEngine;

[AddComponentMenu("")]

//===============================================================================
//===============================================================================
public class AllianceManagePanelCollaborScript : MonoBehaviour
{
	//===============================================
	//関数郡
	//===============================================
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
