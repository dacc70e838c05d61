/*
 * The base command pushes nothing; subclasses override PushScript to add their step.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogViewerCmdBaseScript : MonoBehaviour
{
	public virtual void PushScript(AnimLog.SentenceContext context)
	{
	}
}
