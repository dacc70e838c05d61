/*
 * Inspector command that writes its turn number into the context's current turn, then calls
 * TurnStart on that context.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdTURNScript : AnimLogViewerCmdBaseScript
{
    public int m_Turn;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.m_CurrentTurn = this.m_Turn;
        context.TurnStart();
    }
}
