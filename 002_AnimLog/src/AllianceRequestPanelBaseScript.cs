/*
 * Shared base for alliance request panels: holds the execution mode, which starts as EM_NORMAL and
 * is polled by AllianceRequestAppScript while a panel restarts.
 */
using UnityEngine;

// AllianceRequestPanelBaseScript
[AddComponentMenu("")]
public class AllianceRequestPanelBaseScript : MonoBehaviour
{
  // Enum
  public enum EXEC_MODE : byte {
    EM_INIT,
    EM_NORMAL,
    EM_ERROR,
    EM_MAX
  }

  protected EXEC_MODE m_Mode = EXEC_MODE.EM_NORMAL;
  public  EXEC_MODE   Mode{
    get{   return m_Mode;   }
    set{   m_Mode = value;}
  }
  //-- Members
  public AllianceRequestAppScript m_AppScript;

}
