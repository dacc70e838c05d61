/*
 * Creates the MenuR_MovePointPanel prefab on its first enable and forwards bookmarks to it. Set
 * passes the data and callback on only when both the panel and data exist, then clears them.
 * Bookmarks given before the panel exists are therefore delivered when it is created.
 */
using UnityEngine;

public class UIInfoMovePointProxy : MonoBehaviour
{
	public UICommon m_UICommon;

	void Set()
	{
		if(m_Body == null || m_Data == null) return;
		
		m_Body.SetBookmark(m_Data, m_OnDelete);
		m_Data = null;
		m_OnDelete = null;
	}

	public void OnEnable()
	{
		if (m_Body) return;

		GameObject go = GameObject.Instantiate(ResourceManager.Load("SIM/UI/MenuR_MovePointPanel")) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		m_Body = go.GetComponent<UIInfoMovePoint>();
		m_Body.m_UICommon = m_UICommon;
		Set();
		m_Body.OnEnable();
	}

	SIM_Bookmark[]					m_Data = null;
	System.Action<int>				m_OnDelete = null;
	UIInfoMovePoint					m_Body = null;

	public void SetBookmark(SIM_Bookmark[] data, System.Action<int> ondelete)
	{
		m_Data = data;
		m_OnDelete = ondelete;
		Set();
	}
}
