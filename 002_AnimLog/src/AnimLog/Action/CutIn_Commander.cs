/*
 * Shows the commander's cut-in image with the name of command m_CommandID, laid out for m_Side.
 * Without a commander, nothing is shown and the action ends at once.
 */
namespace AnimLog.Action
{
/// <summary>
/// 指揮官コマンドのカットイン：指揮官のカットイン画像とコマンド名。
/// </summary>
public class CutIn_Commander : CutIn
{
	public AnimLogGroupCommanderScript m_Commander;
	public int m_CommandID;
	public Report.BTL_SIDE_KIND m_Side;

	public CutIn_Commander() {
	}

	public override void Start()
	{
		if(m_Commander == null) return;

		Show(m_Commander.GetCutInInstance(), AppGlobal.GetCommanderCommand(m_CommandID).name, m_Side);
	}
}

} // end namespace AnimLog.Action
