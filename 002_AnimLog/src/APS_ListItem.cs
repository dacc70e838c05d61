using UnityEngine;

[AddComponentMenu("Scripts/Arena/PointShop/ListItem")]
/// <summary>
/// ポイント交換リストの行: the list item that the scroll list holds. The row of the goods'
/// kind (APS_ListItemN or APS_ListItemD) sits under objectChild; its buttons call TapDetail
/// and TapBuy here, which tell the application the goods' sort key.
/// </summary>
public class APS_ListItem : MonoBehaviour {
	public GameObject	objectChild;

	protected ArenaPointShopApplication		scriptApplication;
	protected int							numSortValue;

	public void Setup(ArenaPointShopApplication _application, int _num_sort_value) {
		scriptApplication	= _application;
		numSortValue		= _num_sort_value;
	}

	/// <summary>Puts the row of the goods' kind under objectChild.</summary>
	public void AttachChild(GameObject _object_child) {
		_object_child.transform.parent			= objectChild.transform;
		_object_child.transform.localPosition	= Vector3.zero;
		_object_child.SetActive(true);
	}

	// 詳細
	private void TapDetail() {
		scriptApplication.OpenDetailDialog(numSortValue);
	}

	// 交換
	private void TapBuy() {
		scriptApplication.OpenTryBuyDialog(numSortValue);
	}
}
