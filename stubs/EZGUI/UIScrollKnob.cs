// Stand-in for the EZ GUI toolkit: UIScrollKnob, the knob of a UISlider, which the slider places along its track.
using UnityEngine;

public class UIScrollKnob : UIButton
{
}
