/// <summary>
/// One page of the present box (PresentList.do).
/// </summary>
public class SIM_PresentList
{
	/// <summary>
	/// One present. A monster present carries monster; a present shown by a picture (an awakened
	/// commander, for example) carries texture; others carry neither. type 1 is a present that
	/// can be received.
	/// </summary>
	public class Present
	{
		/// <summary>
		/// Picture of a present that is not a monster card.
		/// </summary>
		public class Texture
		{
			public int		type;			// 画像の種類 (CSimPresentListChallengeMessage.TYPE_TEXTURE_*)
		}

		public int			present_id;		// プレゼントID
		public int			type;			// 種類
		public string		title;			// タイトル
		public string		desc;			// 説明
		public SIM_Monster	monster;		// モンスター (無いときnull)
		public Texture		texture;		// 画像 (無いときnull)
	}

	public int			page;				// ページ
	public int			page_max;			// 最大ページ
	public Present[]	presents;			// プレゼント
}
