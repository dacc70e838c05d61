using System;
using UnityEngine;

// Token: 0x02000A62 RID: 2658
[AddComponentMenu("")]
public class SelectionPackHoldListScript : MonoBehaviour
{
	// Token: 0x0600698A RID: 27018 RVA: 0x0045F920 File Offset: 0x0045DB20
	private void Awake()
	{
	}

	// Token: 0x0600698B RID: 27019 RVA: 0x0045F922 File Offset: 0x0045DB22
	private void Start()
	{
	}

	// Token: 0x0600698C RID: 27020 RVA: 0x0045F924 File Offset: 0x0045DB24
	public void SetInitData(string text, string[] names)
	{
		// Without the item prefab or the scroll list nothing is shown, not even the header text.
		if (this.PrefabHistoryItem == null || this.ScrollList == null)
		{
			return;
		}
		this.m_Text.m_Text = text;
		this.m_Text.SetText();
		// A null name list shows only the header text.
		if (names != null)
		{
			for (int i = 0; i < names.Length; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.PrefabHistoryItem) as GameObject;
				// A failed instantiate stops the loop, so later names are dropped.
				if (gameObject == null)
				{
					return;
				}
				SelectionPackHoldItemScript component = gameObject.GetComponent<SelectionPackHoldItemScript>();
				if (component)
				{
					// Each label is given this list's render manager before its text is set.
					component.m_HoldName.Manager = this.m_RenderTexture;
					component.SetInitData(names[i]);
				}
				this.ScrollList.AddItem(gameObject);
			}
		}
	}

	// Token: 0x04008A6B RID: 35435
	public GameObject PrefabHistoryItem;

	// Token: 0x04008A6C RID: 35436
	public UIScrollList ScrollList;

	// Token: 0x04008A6D RID: 35437
	public SystemText_ActiveManagerScript m_RenderTexture;

	// Token: 0x04008A6E RID: 35438
	public SimpleSpriteSystemFont m_Text;
}
