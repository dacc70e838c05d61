/*
 * Gives shop catalog entries fixed integer IDs, grouped by comment into material, cost, capacity,
 * battle, experience, challenge and ticket items.
 */
using UnityEngine;

public class ShopItemCatalogDef
{
	// 材料ボーナス
    public const int MATERIAL_ALL_BONUS = 1041500;
    public const int WOOD_BONUS = 1001500;
    public const int STONE_BONUS = 1011500;
    public const int IRON_BONUS = 1021500;

	// コストボーナス
	public const int COST_BONUS_SET = 2005600;
	/// <summary>
	/// The five single cost bonuses step by 100 from 2005100 to 2005500, and the set follows at
	/// 2005600.
	/// </summary>
	public const int COST_BONUS_1 = 2005100;
	public const int COST_BONUS_2 = 2005200;
	public const int COST_BONUS_3 = 2005300;
	public const int COST_BONUS_4 = 2005400;
	public const int COST_BONUS_5 = 2005500;
	
	// 戦場収容数アップ
	public const int MONSTER_CAPACITY_UP = 2010000;
	
	// 戦場攻撃補正
    public const int BATTLE_BONUS_SET = 3003000;
    /// <summary>
    /// The attack and defense bonuses sit at 3001000 and 3002000, below the set at 3003000.
    /// </summary>
    public const int ATTACK_BONUS = 3001000;
    public const int DEFENSE_BONUS = 3002000;
	
	public const int EXP_BONUS = 3010000;
	public const int EXP_BONUS_COMMANDER = 3010100;
	
	// 挑戦できるリソースの裏挑戦権
	public const int DUNGEON_CHALLENGE = 5001000;
    
	// チケット
	public const int TICKET_STATUS_RESET= 16003000;			// ステータスリセット
	public const int TICKET_BUILD_ADDITIONAL_RESERVE = 17000000;	// 召喚券
	public const int TICKET_BUILD_FINISH_IMMEDIATE = 18000000;	// 短縮券
	public const int TICKET_BATTLE_RETURN_IMMEDIATE = 18001000;	// 帰還券
}
