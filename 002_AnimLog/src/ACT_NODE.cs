/// <summary>
/// Nodes of a character model, used as indexes into its node transforms; INVALID (-1) marks
/// no node.
/// </summary>
public enum ACT_NODE
{
	INVALID = -1,
	ROOT,		//	ルート
	HOSEI,		//	補正
	HARA,		//	腹
	VECTOR,		//	向き
	NONE,
}
