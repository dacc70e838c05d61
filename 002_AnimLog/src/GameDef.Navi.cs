public partial class GameDef
{
    /// <summary>
    /// ツリー所属タイプ
    /// </summary>
    public const int NAVI_TREE_HAVE_TYPE_QUEST					= 0;		// 自然にたまるアイテム
    /// <summary>
    /// Values run 0 to 2 and are compared as plain ints, so a new type needs the next free number.
    /// </summary>
    public const int NAVI_TREE_HAVE_TYPE_BUILD					= 1;		// アイテムを使ってたまるアイテム
    public const int NAVI_TREE_HAVE_TYPE_BATTLE					= 2;		// 戦闘でゲットするアイテム

    /// <summary>
    /// リストアイテムカテゴリ
    /// </summary>
    public const int NAVI_LIST_ITEM_CATEGORY_SINGLE				= 0;		// 適量
    /// <summary>
    /// Category values 0 to 3 are distinct ints; reusing one would merge two categories.
    /// </summary>
    public const int NAVI_LIST_ITEM_CATEGORY_SELECT				= 1;		// どれか
    public const int NAVI_LIST_ITEM_CATEGORY_ALL				= 2;		// 全部
    public const int NAVI_LIST_ITEM_CATEGORY_MONEY				= 3;		// 全部(お金)
}
