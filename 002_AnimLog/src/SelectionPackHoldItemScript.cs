using UnityEngine;

// Token: 0x02000A61 RID: 2657
[AddComponentMenu("")]
public class SelectionPackHoldItemScript : MonoBehaviour
{
	// Token: 0x06006987 RID: 27015 RVA: 0x0045F906 File Offset: 0x0045DB06
	public void SetInitData(string text)
	{
		// The text is held until Start, so the label is filled only after the item is active.
		this.m_Text = text;
	}

	// Token: 0x06006988 RID: 27016 RVA: 0x0045F90F File Offset: 0x0045DB0F
	private void Start()
	{
		this.m_HoldName.Text = this.m_Text;
	}

	// Token: 0x04008A69 RID: 35433
	public SystemText_Active2Script m_HoldName;

	// Token: 0x04008A6A RID: 35434
	protected string m_Text;
}
