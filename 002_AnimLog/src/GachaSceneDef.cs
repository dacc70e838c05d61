/// <summary>
/// What the draw effects are told: the element whose effect plays and one CardDesc for each card
/// drawn.
/// </summary>
public class GachaSceneDef
{
	// The element effects of the multiple-card draw, in the order ShopPackAppScript lists them.
	public enum Element
	{
		Electric,
		Fire,
		Ice,
		Stone,
		Whirlwind,
	}

	/// <summary>
	/// One card shown by the effect.
	/// </summary>
	public class CardDesc
	{
		// The card's rarity (MonsterDataBase.Monster.rarity); the effect shows higher ones grander.
		public int m_Rarity = 0;
	}
}
