using UnityEngine;

/// <summary>
/// Display depths (local z) by the key of what is shown there.
/// </summary>
public class PriorityManagerScript : MonoBehaviour
{
	public enum PriorityKey
	{
		PROFILE_OBSERVER,	// 他人のプロフィールを見ているときに隠す部品
	}
}
