/// <summary>
/// Crystal increase that a support unit gives a tile. A value type: SimGotoCityResponse fills
/// the array elements in place without creating them.
/// </summary>
public struct SupportCrystalBonus
{
	public int		tile_id;		// タイルID
	public float	percentage;		// 増加率 ("effect_value")
}
