/// <summary>
/// List entry for a ruin that shows the ruin's field name, or a land name built from its
/// coordinates when that name is empty, and reports taps on the coordinate text back with the ruin.
/// </summary>
public class RuinUnderCaptureListItemScript : RuinListItemScript
{
	public override void Set(SIM_RuinsList.Ruin ruin, RuinListItemScript.Callback coord_dlgt)
	{
		// A null ruin returns before anything is set, leaving the previous ruin, callback and text
		// in place.
		if (ruin == null)
		{
			return;
		}
		this.m_Ruin = ruin;
		this.m_TapCoordCallback = coord_dlgt;
		base.BaseSet();
		if (this.m_Ruin.field_name == string.Empty)
		{
			this.m_SystemTextCoord.Text = AppGlobal.GetLandName(0x5CC, this.m_Ruin.field_lx, this.m_Ruin.field_ly);
		}
		else
		{
			this.m_SystemTextCoord.Text = this.m_Ruin.field_name;
		}
	}

	private void TapCoord()
	{
		if (this.m_TapCoordCallback != null)
		{
			this.m_TapCoordCallback(this.m_Ruin);
		}
	}

	private RuinListItemScript.Callback m_TapCoordCallback;

	public SystemText_ActiveScript m_SystemTextCoord;
}
