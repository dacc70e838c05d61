using UnityEngine;

[AddComponentMenu("")]
public static class ProfileContextScript {
    public static bool s_TownShow;
	// ユーザーID.
	// -1はデフォルト値。
	public static int s_UserID = -1;
    public static string s_UserName = string.Empty;

    public static int s_WorldID = 0;
    public static int s_SeasonID = 0;
	//! 自分のプロフィールを見ているかどうか.
	/**
	 * @retval	true	ローカルプレイヤのプロフィール.
	 * @retval	false	他人のプロフィール.
	 */
	public static bool IsShowMyProfile()
	{
		// Before the profile loads, a name-only lookup leaves -1 here, so this is false until
		// CoStart overwrites the id.
		return s_UserID == ServerComWork.userID;
	}
}
