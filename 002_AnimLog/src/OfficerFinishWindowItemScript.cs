/*
 * Holds one officer for a list row and shows its name; the window sets the text Manager before
 * calling SetInitData.
 */
using UnityEngine;

[AddComponentMenu("")]
public class OfficerFinishWindowItemScript : MonoBehaviour
{
    public SystemText_Active2Script m_OfficerName;
    protected SIM_OfficerMessage.Officer m_Officer;

    public void SetInitData(SIM_OfficerMessage.Officer officer)
    {
        this.m_Officer = officer;
        this.m_OfficerName.Text = this.m_Officer.name;
    }
}
