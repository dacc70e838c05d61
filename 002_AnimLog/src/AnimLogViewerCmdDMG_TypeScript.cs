/*
 * Inspector command that, when run, hands its stored damage type number to the sentence context.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdDMG_TypeScript : AnimLogViewerCmdBaseScript
{
    public int m_DMGType;

    public override void PushScript(AnimLog.SentenceContext context)
    {
        context.PushDMGType(this.m_DMGType);
    }
}
