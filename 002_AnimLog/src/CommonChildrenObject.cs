/** 
 * @file	共通合成メニュー_子ゲームオブジェクトスクリプト化ファイル
 */
using UnityEngine;

/**
 * CommonChildrenObject
 * 共通合成メニュー_子ゲームオブジェクトスクリプト化汎用コード
 * 孤立しているので、使いまわすことができる。
 */
[AddComponentMenu("Scripts/CommonMenu/ChildrenObject")]
public class CommonChildrenObject : MonoBehaviour
{
	public GameObject[] objectTop;			//!< 子オブジェクトをぶら下げるための親。


	public GameObject	objectChildBase;	//!< 子オブジェクトのベースプレハブ。（InstantiateするGameObject）
	public bool isUseChildBase;				//!< ベースオブジェクトも子オブジェクトとして扱うか。（アビ習得時のLvUPUIと習得済みUIで、ベースが一致しているため。）
	protected GameObject[] objectChildren;	//!< 使われている子オブジェクトを保存しておく。

	//! 使われてる子オブジェクトのGameObjectを配置順にキャッシュしておく。
	void Awake()
	{
		//箱を初期化しておく。
		objectChildren = new GameObject[objectTop.Length];
		for (int LOOP = objectTop.Length - 1; LOOP >= 0; LOOP--)
		{
			objectChildren[LOOP] = null;
		}

		//子オブジェクトの初期化
		if (objectChildBase != null)
		{
			//末端から見ていって、あるのであればInstantiateして返す、無ければベースを返す。
			for (int child = objectTop.Length - 1; child > 0; child--)
			{
				// Slots from the last one down to 1 each get a fresh clone, and slot 0 is handled
				// below. Example: three tops put clones in slots 2 and 1.
				SetChildObject(child,  Instantiate(objectChildBase) as GameObject );
			}
			//isUseChildBaseはそのままだと対戦相手のForceIcon右でベース画像の戻し忘れが発生するの防止用。
			if (isUseChildBase)
			{
				// The base object itself becomes slot 0's child instead of being cloned. Without a
				// base object, every slot stays empty.
				SetChildObject(0, objectChildBase);
			}
			else
			{
				SetChildObject(0, Instantiate(objectChildBase) as GameObject);
			}
		}
	}

	/**
	* 配置番号をもちいて、子オブジェクトを一つずつ配置する関数
	* @param	_num_index		子オブジェクトを一つずつ配置する際に用いる配置番号。親or子
	* @param	_child_object	子にする子オブジェクト（プレハブからのインスタンス）
	*/
	public void SetChildObject(int _num_index, GameObject _child_object)
	{
		// Activates the object, parents it under the slot's top at local origin and records it; an
		// index outside objectTop throws.
		_child_object.SetActive(true);
		_child_object.transform.parent = objectTop[_num_index].transform;
		_child_object.transform.localPosition = Vector3.zero;
		objectChildren[_num_index] = _child_object;
	}

	/**
	* 配置番号をもちいず、子オブジェクトを一つずつ配置する関数
	* @param	_child_object	子にする子オブジェクト（プレハブからのインスタンス）
	*/
	public void SetChildObject(GameObject _child_object)
	{
		// Fills only the first empty slot; if every slot is taken, the object is left untouched
		// and unparented.
		for(int LOOP=0; objectTop.Length > LOOP; LOOP++)
		{
			//空いている箱があれば、それに配置する
			if (objectChildren[LOOP] == null)
			{
				SetChildObject(LOOP, _child_object);
				break;
			}
		}
	}

	/**
	* 親にしている子オブジェクトのGameObjectを取得する関数
	*
	* @return						子オブジェクトのGameObject
	*/
	public GameObject GetChildObject(int _num_index)
	{
		// Returns null for a slot that has not been filled.
		return objectChildren[_num_index];
	}
}
