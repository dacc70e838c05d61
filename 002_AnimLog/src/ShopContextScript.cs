using UnityEngine;

/// <summary>
/// Carries a pack from another screen into the shop: ShopPackAppScript selects data when it builds
/// the pack list and then clears it, so it applies once.
/// </summary>
[AddComponentMenu("")]
public class ShopContextScript : MonoBehaviour
{
	public static ShopPackData data = null;
}
