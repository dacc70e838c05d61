/*
 * Base for the point-shop dialogs: splits a message on newlines, puts each line on its own text
 * row centred around zero, hides unused rows, then opens the dialog.
 */
using UnityEngine;
using System;

using SimpleJSON;

/// <summary>
/// 購入ダイアログ抽象
/// </summary>
[AddComponentMenu("Scripts/Arena/PointShop/BuyDialog")]
public abstract class ArenaBuyDialog : CommonDialog {
	public SystemText_Active2Script[]	textMessage;
	public float	numLineHeight;

	public void OpenDialog(string _string_message) {
		var		split_message	= _string_message.Split('\n');
		int		loop			= 0;
		// The first row starts half the block height above zero. For example, three lines at
		// height 20 are placed at y = 20, 0 and -20.
		float	y				= numLineHeight*(split_message.Length-1)*0.5f;

		foreach(SystemText_Active2Script text in textMessage) {
			if(loop < split_message.Length) {
				text.Text = split_message[loop];
				text.gameObject.SetActive(true);
				text.transform.localPosition = new Vector3(0,y,0);
				y		-= numLineHeight;
				loop	++;
			} else {
				text.gameObject.SetActive(false);
			}
		}
		OpenDialog();
	}

}
