/// <summary>
/// The picture kinds of a present shown by a picture rather than a monster card
/// (SIM_PresentList.Present.Texture.type).
/// </summary>
public class CSimPresentListChallengeMessage
{
	public const int TYPE_TEXTURE_AWAKE_COMMANDER = 1;			// 覚醒指揮官
	public const int TYPE_TEXTURE_TS_COMMANDER_PRESENT = 2;		// TimeStoneから交換した指揮官
}
