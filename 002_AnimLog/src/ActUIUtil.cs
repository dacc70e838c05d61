using UnityEngine;

/// <summary>
/// Helpers of the action game's menus.
/// </summary>
public class ActUIUtil
{
	/// <summary>
	/// ボタンに選択SEをセット
	/// </summary>
	public static void SetSESelect( UIStateToggleBtn button )
	{
		GameObject se = SEManager.GetSEInstance( "SE_00_SELECT" );
		if( se != null )
		{
			button.soundToPlay = se.GetComponent< AudioSource >();
		}
	}

	/// <summary>
	/// 表示切り替え
	/// </summary>
	public static void SetDisp( GameObject obj, bool bDisp )
	{
		obj.SetActive( bDisp );
	}
}
