/*
 * On Awake, points the detail button at the scene's UICommon and the operate and return buttons at
 * UIMenuR, then disables itself. The slots are the enum values DETAIL 1, OPERATE 2 and RETURN 4,
 * so m_Button needs at least five entries.
 */
using UnityEngine;

public class UIMenuR_FieldMapDetail : UnityEngine.MonoBehaviour
{
	//=========================================================================
	// public
	//=========================================================================
	public UIButton[] m_Button;

	/// <summary>
	/// 
	/// </summary>
	private void Awake()
	{
		UIMenuR MenuRScript					= (UIMenuR)GameObject.FindObjectOfType(typeof(UIMenuR));
		UICommon CommonScript				= (UICommon)GameObject.FindObjectOfType(typeof(UICommon));
			
		// 詳細ボタン
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.DETAIL].scriptWithMethodToInvoke = CommonScript;
		
		// 街に戻るボタン
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.OPERATE].scriptWithMethodToInvoke = MenuRScript;
        
		// 呼び出し元ボタン
		m_Button[(int)UIMenuR.FIELD_MAP_DETAIL_BUTTON.RETURN].scriptWithMethodToInvoke = MenuRScript;
		
		enabled = false;
	}
}
