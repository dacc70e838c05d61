/// <summary>
/// What the action game keeps of a run as it goes: sorties and revivals left, skill items, and the
/// state of a revival asked of the server.
/// </summary>
public class ActSimData
{
	public	int[]					shutugeki			= new int[ActDef.CLIENT_MAX];
	public	int[]					revival_count		= new int[ActDef.CLIENT_MAX];
	public	int[]					skill_item_count	= new int[ActDef.SKILL_ITEM_MAX];
	public	ACT_RES_RESURRECTION	res_resurrection	= ACT_RES_RESURRECTION.NO;
	public	int						res_resurrection_idx = -1;		// 復活させるプレイヤー
	public	int						res_resurrection_no	= 0;		// 復活に使った回数
}
