using UnityEngine;

/// <summary>
/// The profile panel of the profile top screen: the player's name, and the mail, comment input,
/// profile item and profile settings controls, which the screen shows or hides by whose profile
/// it is.
/// </summary>
public class ProfileTopWindowItemScript : MonoBehaviour
{
	// ユーザー名
	public SpriteText	m_UserName;

	// メール送信ボタン (他人のプロフィール)
	public GameObject	m_ButtonMail;
	// コメント入力 (自分のプロフィール)
	public GameObject	m_InputComment;
	// プロフィールアイテムボタン
	public GameObject	m_ButtonProfileItem;
	// プロフィール設定ボタン (自分のプロフィール)
	public GameObject	m_ButtonProfileSettings;

	/// <summary>
	/// Shows the profile's player name, and its comment in the comment input.
	/// </summary>
	public void Set(SIM_UserProfile profile)
	{
		if (m_UserName != null) {
			m_UserName.Text = profile.user_name;
		}
		SystemTextFieldScript comment = (m_InputComment != null) ? m_InputComment.GetComponentInChildren<SystemTextFieldScript>(true) : null;
		if (comment != null) {
			comment.Text = profile.comment;
		}
	}
}
