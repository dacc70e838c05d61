// Stand-in for the EZ GUI toolkit: EZAnimation, the toolkit's tweens; here only the easing kinds an animated scroll of a UIScrollList follows.
using UnityEngine;

public abstract class EZAnimation
{
	public enum EASING_TYPE
	{
		Linear,
		ExponentialOut
	}
}
