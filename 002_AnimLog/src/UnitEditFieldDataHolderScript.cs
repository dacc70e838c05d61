using UnityEngine;


/// <summary>
/// ユニット編成画面用のフィールドデータ保持スクリプト.
/// </summary>
public class UnitEditFieldDataHolderScript : MonoBehaviour 
{
	/// <summary>
	/// Set by whoever creates the field card; it stays null until then.
	/// </summary>
	public UnitEditFieldData	Data	= null;						// フィールドデータ
}
