using UnityEngine;

/// <summary>
/// The area select scene: whether it was opened to leave the alliance's area (from alliance
/// management) or to choose the first area, and the area chosen.
/// </summary>
public class HomeSelectApplicationScript : MonoBehaviour
{
	// 離脱（同盟管理から）で開かれたか. false ならゲーム開始時のエリアセレクト.
	public bool m_AreaSelectEstrangementFlag = false;

	void Awake()
	{
		// Read before any Start, so EnterAreaScript sees it when it sends the request.
		AppGlobal.GetAreaSelectEstrangement(ref m_AreaSelectEstrangementFlag);
	}

	/// <summary>
	/// The area chosen: the one kept by the scene's AreaNumManager on this object.
	/// </summary>
	public HomeSelect.HomeSelectArea GetArea()
	{
		return GetComponent<AreaNumManager>().Get();
	}
}
