// Stand-in for the EZ GUI toolkit: UIPanel, the plain panel (see UIPanelBase).
using UnityEngine;

public class UIPanel : UIPanelBase
{
	// The NinePartsWindow prefab number (Window/Window0N) a panel's frame is made from.
	public const int FrameWindow = 2;
}
