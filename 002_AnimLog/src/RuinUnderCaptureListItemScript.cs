// Token: 0x02000AB3 RID: 2739
public class RuinUnderCaptureListItemScript : RuinListItemScript
{
	// Token: 0x06006A74 RID: 27252 RVA: 0x00466940 File Offset: 0x00464B40
	public override void Set(SIM_RuinsList.Ruin ruin, RuinListItemScript.Callback coord_dlgt)
	{
		// A null ruin leaves the item untouched, including the previous ruin and callback.
		if (ruin == null)
		{
			return;
		}
		this.m_Ruin = ruin;
		this.m_TapCoordCallback = coord_dlgt;
		base.BaseSet();
		// An empty name falls back to a land name built from the ruin's map coordinates; otherwise
		// the stored name is shown as is.
		if (this.m_Ruin.field_name == string.Empty)
		{
			this.m_SystemTextCoord.Text = AppGlobal.GetLandName(0x5CC, this.m_Ruin.field_lx, this.m_Ruin.field_ly);
		}
		else
		{
			this.m_SystemTextCoord.Text = this.m_Ruin.field_name;
		}
	}

	// Token: 0x06006A75 RID: 27253 RVA: 0x00466A37 File Offset: 0x00464C37
	private void TapCoord()
	{
		// Passes the stored ruin back so the owner knows which entry's coordinates were tapped.
		if (this.m_TapCoordCallback != null)
		{
			this.m_TapCoordCallback(this.m_Ruin);
		}
	}

	// Token: 0x04008B81 RID: 35713
	private RuinListItemScript.Callback m_TapCoordCallback;

	// Token: 0x04008B82 RID: 35714
	public SystemText_ActiveScript m_SystemTextCoord;
}
