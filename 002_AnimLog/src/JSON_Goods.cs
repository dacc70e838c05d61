/// <summary>
/// A goods entry of the arena point shop's replies ("goods_list", "buy"); ArenaPointShopApplication
/// makes one on a purchase but reads the reply through the dictionaries (APS_ListItemC.GoodsInfo).
/// </summary>
public class JSON_Goods
{
}
