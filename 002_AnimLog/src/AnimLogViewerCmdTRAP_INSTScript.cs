/*
 * Inspector command that pushes the placement of a trap, given its ID, place and type numbers.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdTRAP_INSTScript : AnimLogViewerCmdBaseScript
{
    public int m_Id;
    public int m_Place;
    public int m_Type;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushTrapSet(this.m_Id, this.m_Place, this.m_Type);
    }
}
