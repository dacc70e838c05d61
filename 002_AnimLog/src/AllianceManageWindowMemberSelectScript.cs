using UnityEngine;

/// <summary>
/// A dialog choosing one alliance member (the member to banish, for example): one row a member in
/// a snapping list, the row at the snap point being the one chosen; OK, Cancel and Close come from
/// the base window.
/// </summary>
[AddComponentMenu("")]
public class AllianceManageWindowMemberSelectScript : AllianceWindowBaseScript
{
	// メンバーリスト (スナップ位置の項目が選択中)
	public ShopUIScrollList	m_List;
	// メンバー項目 (AllianceManageItemMemberScript を持つ)
	public GameObject		m_PrefabItem;

	/// <summary>
	/// Fills the list with the menu's members, in their order; no members leaves it empty.
	/// </summary>
	public void
	Init(SIM_AllianceMemberMenu menu)
	{
		m_List.ClearList(true);
		if (menu == null || menu.members == null) {
			return;
		}
		for (int i = 0; i < menu.members.Length; i++) {
			GameObject item = Instantiate(m_PrefabItem) as GameObject;
			item.SetActive(true);
			AllianceManageItemMemberScript script = item.GetComponent<AllianceManageItemMemberScript>();
			script.Init(menu.members[i]);
			m_List.AddItem(item);
		}
	}
}
