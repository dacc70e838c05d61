/*
 * Shows a text and an "(index/total)" counter for either a profile item or an award. Each Set call
 * first invokes the delegate stored by the previous Set, then keeps the new one. The previous
 * entry's callback therefore always runs before the next entry is shown. Init clears the text and
 * shows a zero index.
 */
using System;
using UnityEngine;

public class DescriptionScript : MonoBehaviour
{
	// -------------------------------------------------------
	// Public memeber variables

	public SystemText_Active2Script	m_Text01;
	public SpriteText	m_Text02;

	// -------------------------------------------------------
	// Protected member variables

	protected Action	m_dlgtInactive;

	// -------------------------------------------------------
	// Public Functions

	//! 初期化
	public void Init( int itemTotal )
	{
		m_Text01.Text = string.Empty;
		m_Text02.Text = "(0/" + itemTotal.ToString() + ")";
	}

	//! アイテムをセット
	public void Set( SIM_UserProfileItem.Item item, int itemTotal, Action dlgtInActive )
	{
		string text = HTMLUtility.ProcessNewLine( item.comment );
		// The count is added on its own line only when more than one; num 3 appends "\n(×3)".
		if( item.num > 1 ){
			text += string.Format( "\n(×{0})", item.num );
		}
		m_Text01.Text = text;
		m_Text02.Text = "(" + item.idx.ToString() + "/" + itemTotal.ToString() + ")";

		if( m_dlgtInactive != null ){
			m_dlgtInactive();
		}
		m_dlgtInactive = dlgtInActive;
	}

	//! 称号をセット
	public void Set( SIM_Award award, int awardTotal, Action dlgtInActive )
	{
		string text = HTMLUtility.ProcessNewLine( award.name );
		// Three line breaks separate the award name from its message.
		text = text + "\n\n\n" + HTMLUtility.ProcessNewLine( award.msg_now_1 );
		m_Text01.Text = text;
		int idx = award.idx;
		m_Text02.Text = "(" + idx.ToString() + "/" + awardTotal.ToString() + ")";

		if( m_dlgtInactive != null ){
			m_dlgtInactive();
		}
		m_dlgtInactive = dlgtInActive;
	}
}
