using UnityEngine;

/// <summary>
/// The dialog renaming the alliance: an edit field holding the new name; OK, Cancel and Close come
/// from the base window.
/// </summary>
[AddComponentMenu("")]
public class AllianceNameChangeWindowEditScript : AllianceWindowBaseScript
{
	// 新しい連合名の入力欄
	public SystemTextFieldScript	m_EditComment;
}
