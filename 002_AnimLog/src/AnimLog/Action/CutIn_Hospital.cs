namespace AnimLog.Action
{
/// <summary>
/// 病院のカットイン：画像も名前もなくカットインのアニメだけを出す。
/// </summary>
public class CutIn_Hospital : CutIn
{
	public CutIn_Hospital() {
	}

	public override void Start()
	{
		Show(null, string.Empty, Report.BTL_SIDE_KIND.DEFENSE);
	}
}

} // end namespace AnimLog.Action
