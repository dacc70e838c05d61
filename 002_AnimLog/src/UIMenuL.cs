/*
 * In the FieldMapDetail scene only, adds the left detail menu as a child and keeps its
 * UIInfoTerritory, then disables itself after this one-time setup.
 */
using UnityEngine;

/// <summary>
/// シミュレーションメニューL
/// </summary>
public class UIMenuL : UnityEngine.MonoBehaviour
{
	public UIInfoTerritory				m_TerritoryInfoObject;			//! 縄張り情報
	
	/// <summary>
	/// 
	/// </summary>
	private void Start()
	{
		// フィールドマップ詳細
		if ( SceneManager.GetCurrentSceneName() == "FieldMapDetail" )
		{
			GameObject obj = (GameObject)Instantiate( ResourceManager.Load("SIM/UI/MenuL_FieldMapDetail") );
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			m_TerritoryInfoObject = obj.GetComponentInChildren<UIInfoTerritory>();
		}

		enabled = false;
	}
	
}
