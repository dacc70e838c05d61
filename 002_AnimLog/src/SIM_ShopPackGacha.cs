/// <summary>
/// The shop top (Gacha.do): the player's resources and card counts, the notices and the packs on
/// sale (filled by SimShopPackGachaResponse).
/// </summary>
public class SIM_ShopPackGacha
{
	public SIM_ResourceData			resource;		// 資源
	public int						actplay_level;	// アクションのレベル
	public int						monster_now;	// 所持モンスター数
	public int						monster_max;	// 所持モンスター上限
	public SIM_ShopInformation[]	info;			// お知らせ (無いときnull)
	public SIM_ShopPack[]			packs;			// パック一覧
	public int						tutorial_mode;	// チュートリアルモード
	public int						tutorial_val;	// チュートリアル値
}
