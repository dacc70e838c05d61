/*
 * Shows a cut-in with no image and only the name Report.WeaponName gives for m_Type, always laid
 * out for the defense side.
 */
namespace AnimLog.Action
{
/// <summary>
/// アシスト（マップ兵器）のカットイン：画像なしで兵器名を防衛側の向きで出す。
/// </summary>
public class CutIn_MapWeapon : CutIn
{
	public int m_Type;
	public float m_Value;

	public CutIn_MapWeapon() {
	}

	public override void Start()
	{
		Show(null, Report.WeaponName(m_Type), Report.BTL_SIDE_KIND.DEFENSE);
	}
}

} // end namespace AnimLog.Action
