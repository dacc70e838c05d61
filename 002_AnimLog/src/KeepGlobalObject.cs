/*
 * On Awake, marks this GameObject and each of its direct children as persistent, so they survive
 * later scene loads.
 */
using UnityEngine;

//Awakeで全子オブジェクトにDontDestroyができるスクリプト
public class KeepGlobalObject : MonoBehaviour {
	//初期化前処理
	private void Awake ()
	{
        DontDestroyOnLoad(this.transform.gameObject);
        //自身の子オブジェクトのdontDestoryも呼ばれる
        int count = 0;
        foreach (Transform child in transform)
        {
            DontDestroyOnLoad(child.gameObject);
            count++;
        }
	}
}
