/*
 * Inspector command that pushes a battle start entry and then a startup entry, in that order.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdSTARTScript : AnimLogViewerCmdBaseScript
{
    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushBattleStart();
        context.PushStartup();
    }
}
