/*
 * Holds a single GameObject reference in This, null until assigned.
 */
using UnityEngine;

/// <summary>
/// このゲームオブジェクトがインスタンス化しているプレファブを持つ.
/// </summary>
public class UnitEditThisPrefabScript : MonoBehaviour {
	public GameObject This = null;
}
