/// <summary>
/// One notice line of the shop top, three messages side by side (filled by SimShopInfomation.Parse).
/// </summary>
public class SIM_ShopInformation
{
	public string	msg1;		// メッセージ1
	public string	msg2;		// メッセージ2
	public string	msg3;		// メッセージ3
}
