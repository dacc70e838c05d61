/// <summary>
/// A fortress build, removal or land removal under way on field (lx, ly); it ends at tm.
/// sub_type is the CityDefine.FORTRESS_TYPE being built.
/// </summary>
public class SIM_BaseBuild
{
	public int	field_id;	// フィールドID
	public int	lx;			// X座標
	public int	ly;			// Y座標
	public long	tm;			// 終了時刻
	public int	sub_type;	// 施設タイプ

	public SIM_BaseBuild()
	{
	}
}
