namespace AnimLog
{
	/** バフの対象：HIT より前はパラメーター、HIT 以降は耐性 */
	public enum BufferType
	{
		STR,
		DEF,
		MAG,
		SPR,
		DEX,
		AGI,
		LUC,
		HIT,
	}
}
