using UnityEngine;

/// <summary>
/// TextWriterの表示データを保持してスクロールさせるためのコンポーネントです.
/// ゲームオブジェクトに貼り付けて使用してください.
/// </summary>
public class UnitEditTextWriterContentHolderScript : MonoBehaviour {
	// ------------------------------------------------------
	#region Public Field

	public TextWriterScript.Content Content;

	// ------------------------------------------------------
	#endregion
}
