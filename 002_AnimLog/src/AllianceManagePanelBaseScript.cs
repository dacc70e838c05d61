/*
 * Base for the management panels: it holds the app script reference and an execution mode,
 * readable and writable through Mode, that starts as EM_NORMAL.
 */
using AllianceNS;
using UnityEngine;

[AddComponentMenu("")]

public class AllianceManagePanelBaseScript : MonoBehaviour
{
	public AllianceManageAppScript m_AppScript;
	
	//---------------------------------------
	public enum EXEC_MODE : byte
	{
		EM_INIT,
		EM_NORMAL,
		EM_ERROR,
		EM_MAX
	};
	protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
	public EXEC_MODE Mode { get { return m_Mode; } set { m_Mode = value; } }
}
