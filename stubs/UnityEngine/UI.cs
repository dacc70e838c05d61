// Part of the stand-in for the Unity engine: the UnityEngine.UI namespace, which the game imports but does not use.
namespace UnityEngine.UI
{
	// Placeholder so that "using UnityEngine.UI;" compiles.
	public static class DefaultControls { }
}
