namespace AnimLog.Action
{
/// <summary>
/// 士官のカットイン：画像も名前もなくカットインのアニメだけを出す。
/// </summary>
public class CutIn_Officer : CutIn
{
	public CutIn_Officer() {
	}

	public override void Start()
	{
		Show(null, string.Empty, Report.BTL_SIDE_KIND.DEFENSE);
	}
}

} // end namespace AnimLog.Action
