using UnityEngine;

/// <summary>
/// Ids are grouped in thousands: 1000s, 2000, 3000 and 4000.
/// </summary>
public class QuestTreasureDef
{
    /// <summary>
    /// 王の証
    /// </summary>
    public const int PROOF_OF_THE_KING = 1000; 
    
    /// <summary>
    /// 開拓深度2に関する報酬
    /// </summary>
    public const int AREA_RELEASE_2 = 1001;

    /// <summary>
    /// 開拓深度3に関する報酬
    /// </summary>
    public const int AREA_RELEASE_3 = 1002;

    /// <summary>
    /// 竜の玉
    /// </summary>
    public const int DRAGON_BALL = 2000;
    
    /// <summary>
    /// 地図の欠片
    /// </summary>
    public const int A_PIECE_OF_MAP = 3000;

    /// <summary>
    /// やや小さめの王座
    /// </summary>
    public const int SMALL_GOLD = 4000;
}
