/*
 * Held-names list for the confirm window: sets the heading text, then creates one row per name
 * from a prefab and adds it to the scroll list, giving each row this list's render texture
 * manager.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class SelectionPackHoldListScript : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void SetInitData(string text, string[] names)
	{
		// Without the row prefab or the scroll list nothing is set, not even the heading.
		if (this.PrefabHistoryItem == null || this.ScrollList == null)
		{
			return;
		}
		this.m_Text.m_Text = text;
		this.m_Text.SetText();
		if (names != null)
		{
			for (int i = 0; i < names.Length; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.PrefabHistoryItem) as GameObject;
				// A failed instantiate ends the loop, so later names get no rows.
				if (gameObject == null)
				{
					return;
				}
				SelectionPackHoldItemScript component = gameObject.GetComponent<SelectionPackHoldItemScript>();
				if (component)
				{
					component.m_HoldName.Manager = this.m_RenderTexture;
					component.SetInitData(names[i]);
				}
				this.ScrollList.AddItem(gameObject);
			}
		}
	}

	public GameObject PrefabHistoryItem;

	public UIScrollList ScrollList;

	public SystemText_ActiveManagerScript m_RenderTexture;

	public SimpleSpriteSystemFont m_Text;
}
