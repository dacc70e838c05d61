/*
 * Script data for a map weapon: its type and a value.
 */
namespace AnimLog.Script
{
	/** アシスト（マップ兵器）のカットイン */
	public class MapWeapon : BaseAction
	{
		public int	m_Type;
		public int	m_Value;
	}
}
