using UnityEngine;

/// <summary>
/// One choice list of the present sort window (the filter conditions, or the order): a group of
/// radio buttons, one a choice, of which the one turned on is the chosen index.
/// </summary>
public class PresentFilerWindowScript : MonoBehaviour
{
	// The choices in index order.
	public UIRadioBtn[]	m_Buttons = new UIRadioBtn[0];

	//! 初期化: index の選択肢を選ぶ
	public void Init( int index )
	{
		for( int ii = 0; ii < m_Buttons.Length; ii++ ){
			if( m_Buttons[ii] != null ){
				m_Buttons[ii].Value = ( ii == index );
			}
		}
	}

	//! 選ばれている選択肢の index を取得 (どれも選ばれていなければ 0)
	public int GetIndex()
	{
		for( int ii = 0; ii < m_Buttons.Length; ii++ ){
			if( m_Buttons[ii] != null && m_Buttons[ii].Value ){
				return ii;
			}
		}
		return 0;
	}
}
