public partial class GameDef
{
    /// <summary>
    /// Fatal error code, negative so that it stays apart from the zero-based codes that follow. The
    /// value -2 is also STARTSEQ_INFORMATION, so a bare -2 can only be read correctly by knowing
    /// which field it came from.
    /// </summary>
    public const int FATAL_ERROR = -2;
    /// <summary>
    /// Display language codes numbered 0 to 8 with no gaps. LANGUAGE_MAX (9) is the count of
    /// languages, not a language, so it can size a per-language array whose valid indexes are 0 to
    /// LANGUAGE_MAX - 1. For example LANGUAGE_PT, the last code at 8, is the final index because 8
    /// &lt; 9.
    /// </summary>
    public const int LANGUAGE_JA = 0;
    public const int LANGUAGE_EN = 1;
    public const int LANGUAGE_ZH = 2;
    public const int LANGUAGE_TW = 3;
    public const int LANGUAGE_KO = 4;
    public const int LANGUAGE_FR = 5;
    public const int LANGUAGE_DE = 6;
    public const int LANGUAGE_ES = 7;
    public const int LANGUAGE_PT = 8;
    public const int LANGUAGE_MAX = 9;
    /// <summary>
    /// Region codes 0 and 1. REGION_REGION_MAX (2) is their count, so any per-region table needs
    /// exactly two slots and a valid region is any value below the maximum.
    /// </summary>
    public const int REGION_REGION_J = 0;
    public const int REGION_REGION_A = 1;
    public const int REGION_REGION_MAX = 2;
    /// <summary>
    /// Start-sequence stages in ascending order from -2 to 8. The two negative stages come before
    /// STARTSEQ_NONE (0), and the positive ones run from 1 to 8 in the order declared. Any
    /// less-than or greater-than test on these values therefore follows this listing. Inserting a
    /// new stage means renumbering the stages after it.
    /// </summary>
    public const int STARTSEQ_INFORMATION = -2;
    public const int STARTSEQ_WARNING = -1;
    public const int STARTSEQ_NONE = 0;
    public const int STARTSEQ_OPENING_ACTION_BEFORE = 1;
    public const int STARTSEQ_OPENING_ACTION_AFTER = 2;
    public const int STARTSEQ_AREA_SELECT = 3;
    public const int STARTSEQ_JOB_SELECT = 4;
    public const int STARTSEQ_OPENING_GACHA = 5;
    public const int STARTSEQ_OPENING_GACHA_AFTER = 6;
    public const int STARTSEQ_TUTORIAL = 7;
    public const int STARTSEQ_FREE_PLAY = 8;
    /// <summary>
    /// Information type codes 0 to 2. They are plain selectors with no count constant, so a range
    /// check has to use INFORMATION_TYPE_TUTORIAL (2) as the highest valid code.
    /// </summary>
    public const int INFORMATION_TYPE_ALLIANCE = 0;
    public const int INFORMATION_TYPE_WORLD = 1;
    public const int INFORMATION_TYPE_TUTORIAL = 2;
    /// <summary>
    /// Rarity grades, ascending from RARITY_C (0) to RARITY_LE (4). RARITY_MAX (5) is the count.
    /// The same grade order appears in PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_*, whose values are
    /// 10001 plus the rarity: for RARITY_SR (3) that is 10001 + 3 = 10004.
    /// </summary>
    public const int RARITY_C = 0;
    public const int RARITY_UC = 1;
    public const int RARITY_R = 2;
    public const int RARITY_SR = 3;
    public const int RARITY_LE = 4;
    public const int RARITY_MAX = 5;
    /// <summary>
    /// Monster variation codes 0 to 2. NORMAL is 0, so a zeroed field reads as the normal
    /// variation.
    /// </summary>
    public const int MONSTER_VARIATION_NORMAL = 0;
    public const int MONSTER_VARIATION_STAR = 1;
    public const int MONSTER_VARIATION_DIAMOND = 2;
    /// <summary>
    /// Monster edition codes. MONSTER_EDITION_NONE is 0 and the lettered editions A, B and C take 1
    /// to 3, so the letter's position in the alphabet equals the code.
    /// </summary>
    public const int MONSTER_EDITION_NONE = 0;
    public const int MONSTER_EDITION_A = 1;
    public const int MONSTER_EDITION_B = 2;
    public const int MONSTER_EDITION_C = 3;
    /// <summary>
    /// Direction of an edition change. 0 means no change, 1 a decrement and 2 an increment.
    /// </summary>
    public const int MONSTER_EDITION_FLUCTUATION_NONE = 0;
    public const int MONSTER_EDITION_FLUCTUATION_DECREMENT = 1;
    public const int MONSTER_EDITION_FLUCTUATION_INCREMENT = 2;
    /// <summary>
    /// Orb type codes 0 to 4. NONE is 0 and ALREADY_AWAKE is appended as 4, after AWAKE (2) and
    /// MIST (3).
    /// </summary>
    public const int MONSTER_ORB_TYPE_NONE = 0;
    public const int MONSTER_ORB_TYPE_SKILL_UP = 1;
    public const int MONSTER_ORB_TYPE_AWAKE = 2;
    public const int MONSTER_ORB_TYPE_MIST = 3;
    public const int MONSTER_ORB_TYPE_ALREADY_AWAKE = 4;
    /// <summary>
    /// Awake levels. NONE is 0, and LV1 and LV2 equal their level numbers.
    /// </summary>
    public const int MONSTER_AWAKE_NONE = 0;
    public const int MONSTER_AWAKE_LV1 = 1;
    public const int MONSTER_AWAKE_LV2 = 2;
    /// <summary>
    /// Two alternative caps on awake experience, 10 and 20. The names differ only in a release tag,
    /// and the second cap is exactly double the first. Code reading the cap has to pick the
    /// constant that matches the data it is handling.
    /// </summary>
    public const int MONSTER_AWAKE_MAX_EXP_1_2_5 = 10;
    public const int MONSTER_AWAKE_MAX_EXP_1_3_0_AFTER = 20;
    /// <summary>
    /// Base IDs for test records. Monster and commander test IDs share the base 90000000, and skill
    /// and command test IDs share 900000. Because the bases coincide, an ID at or above a base
    /// shows that it is in a test range but not which table it belongs to. The
    /// COMMANDER_AWAKE_COMMAND_ID_* values (999901 to 999905) also lie above the 900000 command
    /// base.
    /// </summary>
    public const int MONSTER_START_ID_FOR_TEST = 90000000;
    public const int SKILL_START_ID_FOR_TEST = 900000;
    public const int COMMANDER_START_ID_FOR_TEST = 90000000;
    public const int COMMAND_START_ID_FOR_TEST = 900000;
    /// <summary>
    /// Prize type codes, mostly spaced 100 apart from MONSTER (100) up to COIN (2600). CP_BUY (950)
    /// and DP_HOTEN (1450) are half-steps that sit between their neighbours. For example 950 lies
    /// between CP (900) and REIGN (1000). Dividing a code by 100 therefore does not give a unique
    /// category for every entry.
    /// </summary>
    public const int PRIZE_TYPE_NONE = 0;
    public const int PRIZE_TYPE_MONSTER = 100;
    public const int PRIZE_TYPE_ITEM = 200;
    public const int PRIZE_TYPE_CRYSTAL = 300;
    public const int PRIZE_TYPE_GEM = 400;
    public const int PRIZE_TYPE_TICKET = 500;
    public const int PRIZE_TYPE_MATERIAL = 600;
    public const int PRIZE_TYPE_BUILD_PLAN = 700;
    public const int PRIZE_TYPE_DP = 800;
    public const int PRIZE_TYPE_CP = 900;
    public const int PRIZE_TYPE_CP_BUY = 950;
    public const int PRIZE_TYPE_REIGN = 1000;
    public const int PRIZE_TYPE_ACTPLAY = 1100;
    public const int PRIZE_TYPE_CONSUME_ITEM = 1200;
    public const int PRIZE_TYPE_FRIEND_BONUS = 1300;
    public const int PRIZE_TYPE_CP_HOTEN = 1400;
    public const int PRIZE_TYPE_DP_HOTEN = 1450;
    public const int PRIZE_TYPE_QUEST_TREASURE = 1500;
    public const int PRIZE_TYPE_MATERIAL_BONUS = 1600;
    public const int PRIZE_TYPE_AUCTION_MONSTER = 1700;
    public const int PRIZE_TYPE_COMMANDER = 1800;
    public const int PRIZE_TYPE_COMMANDER_POINT = 1900;
    public const int PRIZE_TYPE_QUEST_FLAG = 2000;
    public const int PRIZE_TYPE_SHOPITEM = 2100;
    public const int PRIZE_TYPE_INTEGRATION_MONSTER = 2200;
    public const int PRIZE_TYPE_INTEGRATION_ITEM = 2300;
    public const int PRIZE_TYPE_INTEGRATION_CP = 2400;
    public const int PRIZE_TYPE_COMMANDER_AWAKE_ITEM = 2500;
    public const int PRIZE_TYPE_COIN = 2600;
    /// <summary>
    /// Second block of prize types, starting at 10000 and spaced 100 apart up to 10600. These sit
    /// far above the 100 to 2600 block, so a test such as type &gt;= PRIZE_TYPE_VALUE_SET separates
    /// the two blocks.
    /// </summary>
    public const int PRIZE_TYPE_VALUE_SET = 10000;
    public const int PRIZE_TYPE_GATE_OPEN = 10100;
    public const int PRIZE_TYPE_TUTORIAL_COMPLETE = 10200;
    public const int PRIZE_TYPE_RUINS_DISCOVERY = 10300;
    public const int PRIZE_TYPE_RAID_ARENA_DISCOVERY = 10400;
    public const int PRIZE_TYPE_DEBRIS_ARENA_DISCOVERY = 10500;
    public const int PRIZE_TYPE_DEBRIS_ARENA_PARTICIPATION = 10600;
    /// <summary>
    /// World scope of a present: 0 common, 1 this world only, 2 common bonus.
    /// </summary>
    public const int PRESENT_WORLD_COMMON = 0;
    public const int PRESENT_WORLD_ONLY = 1;
    public const int PRESENT_WORLD_COMMON_BONUS = 2;
    /// <summary>
    /// Present type codes, contiguous from NONE (0) to WORLD_INTEGRATION (25). There is no count
    /// constant, so the last code, 25, is the upper bound for range checks.
    /// </summary>
    public const int PRESENT_TYPE_NONE = 0;
    public const int PRESENT_TYPE_BONUS_ID = 1;
    public const int PRESENT_TYPE_FRIEND_PRESENT = 2;
    public const int PRESENT_TYPE_CP_POOL = 3;
    public const int PRESENT_TYPE_LOGIN_BONUS = 4;
    public const int PRESENT_TYPE_QUEST = 5;
    public const int PRESENT_TYPE_LOGIN_BONUS_MATERIAL = 6;
    public const int PRESENT_TYPE_CP_HOTEN = 7;
    public const int PRESENT_TYPE_DP_HOTEN = 8;
    public const int PRESENT_TYPE_MONSTER_OVER = 9;
    public const int PRESENT_TYPE_TICKET_OVER = 10;
    public const int PRESENT_TYPE_CONSUME_OVER = 11;
    public const int PRESENT_TYPE_ITEM_OVER = 12;
    public const int PRESENT_TYPE_AUCTION_MONSTER_OVER = 13;
    public const int PRESENT_TYPE_KC_INHERITANCE = 14;
    public const int PRESENT_TYPE_INVITE_COUNT = 15;
    public const int PRESENT_TYPE_INVITE_CAMPAIGN = 16;
    public const int PRESENT_TYPE_PRE_REGIST = 17;
    public const int PRESENT_TYPE_RENEWAL = 18;
    public const int PRESENT_TYPE_DOWNLOAD = 19;
    public const int PRESENT_TYPE_EVENT_PARTICIPATE = 20;
    public const int PRESENT_TYPE_EVENT_ACHIEVEMENT = 21;
    public const int PRESENT_TYPE_DISTRIBUTE = 22;
    public const int PRESENT_TYPE_CONTINUE = 23;
    public const int PRESENT_TYPE_FREEWORD = 24;
    public const int PRESENT_TYPE_WORLD_INTEGRATION = 25;
    /// <summary>
    /// Present texture type selector. NONE is 0 and the commander-awake-item textures are 1.
    /// </summary>
    public const int PRESENT_TEXTURE_TYPE_NONE = 0;
    public const int PRESENT_TEXTURE_TYPE_COMMANDER_AWAKE_ITEM = 1;
    /// <summary>
    /// Texture IDs for the commander awake item, one per rarity. Each ID is 10001 plus the matching
    /// RARITY_* value: RARITY_C (0) gives 10001 and RARITY_LE (4) gives 10005. Adding a rarity
    /// grade means adding one ID here to keep the pairing.
    /// </summary>
    public const int PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_C = 10001;
    public const int PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_UC = 10002;
    public const int PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_R = 10003;
    public const int PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_SR = 10004;
    public const int PRESENT_TEXTURE_ID_COMMANDER_AWAKE_ITEM_LE = 10005;
    /// <summary>
    /// Five consecutive command IDs, 999901 to 999905, whose last digit matches the EXP number in
    /// the name. COMMANDER_AWAKE_COMMAND_EQUIP_MAX is also 5, one ID for each of those slots.
    /// </summary>
    public const int COMMANDER_AWAKE_COMMAND_ID_AWAKE_EXP_1 = 999901;
    public const int COMMANDER_AWAKE_COMMAND_ID_AWAKE_EXP_2 = 999902;
    public const int COMMANDER_AWAKE_COMMAND_ID_AWAKE_EXP_3 = 999903;
    public const int COMMANDER_AWAKE_COMMAND_ID_AWAKE_EXP_4 = 999904;
    public const int COMMANDER_AWAKE_COMMAND_ID_AWAKE_EXP_5 = 999905;
    /// <summary>
    /// Sort keys for the present list, 0 to 8. UNSPECIFIED is 0, so a zeroed key means no sort key
    /// was chosen.
    /// </summary>
    public const int PRESENT_SORT_KEY_UNSPECIFIED = 0;
    public const int PRESENT_SORT_KEY_MONSTER_RARITY_PRIORITY = 1;
    public const int PRESENT_SORT_KEY_MONSTER_RACE_PRIORITY = 2;
    public const int PRESENT_SORT_KEY_EQUIPMENT_PRIORITY = 3;
    public const int PRESENT_SORT_KEY_MONSTER_SKILL_LEVEL_PRIORITY = 4;
    public const int PRESENT_SORT_KEY_MONSTER_COST_PRIORITY = 5;
    public const int PRESENT_SORT_KEY_MONSTER_AWAKE_EXP_PRIORITY = 6;
    public const int PRESENT_SORT_KEY_MONSTER_EDITION_PRIORITY = 7;
    public const int PRESENT_SORT_KEY_MONSTER_STATUS_POINT_PRIORITY = 8;
    /// <summary>
    /// Sort direction for presents: DESC is 1 and ASC is 2. Neither direction uses 0.
    /// AUCTION_SORT_TYPE_* uses the same two values, but MONSTER_UNIT_VIEW_SORT_ORDER_* uses 0 and
    /// 1, so the direction codes are not interchangeable between lists.
    /// </summary>
    public const int PRESENT_SORT_TYPE_DESC = 1;
    public const int PRESENT_SORT_TYPE_ASC = 2;
    /// <summary>
    /// Present filter keys in the first scheme. ALL is -1, the nine base races take 0 to 8 (INSECT
    /// to DRAGON), and group keys follow at 9, 10 and 11. The race order here matches
    /// SKILL_TARGET_RACE_* 1 to 9 shifted down by one: DRAGON is 8 here and 9 there.
    /// </summary>
    public const int PRESENT_FILTER_KEY_ALL = -1;
    public const int PRESENT_FILTER_KEY_INSECT = 0;
    public const int PRESENT_FILTER_KEY_BEAST = 1;
    public const int PRESENT_FILTER_KEY_DEMIHUMAN = 2;
    public const int PRESENT_FILTER_KEY_UNDEAD = 3;
    public const int PRESENT_FILTER_KEY_SPIRIT = 4;
    public const int PRESENT_FILTER_KEY_CRYPTID = 5;
    public const int PRESENT_FILTER_KEY_GIANT = 6;
    public const int PRESENT_FILTER_KEY_DEVIL = 7;
    public const int PRESENT_FILTER_KEY_DRAGON = 8;
    public const int PRESENT_FILTER_KEY_MONSTER_ALL = 9;
    public const int PRESENT_FILTER_KEY_EQUIPMENT_ALL = 10;
    public const int PRESENT_FILTER_KEY_OTHER_ALL = 11;
    /// <summary>
    /// Present filter keys in a second scheme, tagged in the name. UNKNOWN (10) and ANGEL (11)
    /// reuse the values of EQUIPMENT_ALL and OTHER_ALL from the first scheme, and the equipment and
    /// other groups move to 100 and 200. A key of 10 or 11 can only be decoded once it is known
    /// which scheme produced it.
    /// </summary>
    public const int PRESENT_FILTER_KEY_1_3_5_AFTER_UNKNOWN = 10;
    public const int PRESENT_FILTER_KEY_1_3_5_AFTER_ANGEL = 11;
    public const int PRESENT_FILTER_KEY_1_3_5_AFTER_EQUIPMENT_ALL = 100;
    public const int PRESENT_FILTER_KEY_1_3_5_AFTER_OTHER_ALL = 200;
    /// <summary>
    /// Rarity filter sentinel of -1, one below RARITY_C (0), so every real rarity is greater than
    /// it.
    /// </summary>
    public const int PRESENT_FILTER_RARITY_ALL = -1;
    public const int PRESENT_DELETE_ADD_NUM = 10;
    /// <summary>
    /// Reasons a present was removed, 0 to 5. UNKNOWN is 0, so a zeroed cause reads as unknown
    /// rather than as a receive.
    /// </summary>
    public const int PRESENT_DELETE_CAUSE_UNKNOWN = 0;
    public const int PRESENT_DELETE_CAUSE_RECEIVE = 1;
    public const int PRESENT_DELETE_CAUSE_DELETE = 2;
    public const int PRESENT_DELETE_CAUSE_MONSTER_SKILL_UP = 3;
    public const int PRESENT_DELETE_CAUSE_MONSTER_AWAKE = 4;
    public const int PRESENT_DELETE_CAUSE_WORLD_INTEGRATION = 5;
    /// <summary>
    /// Item categories 0 to 9. Codes 4 to 8 are DUMMY placeholders, and QUEST sits at 9.
    /// ITEM_CATEGORY_MAX (10) counts the placeholders too, so an array sized by it keeps slots for
    /// categories 4 to 8.
    /// </summary>
    public const int ITEM_CATEGORY_WEAPON = 0;
    public const int ITEM_CATEGORY_ARMOR = 1;
    public const int ITEM_CATEGORY_ORB = 2;
    public const int ITEM_CATEGORY_ITEM = 3;
    public const int ITEM_CATEGORY_DUMMY_4 = 4;
    public const int ITEM_CATEGORY_DUMMY_5 = 5;
    public const int ITEM_CATEGORY_DUMMY_6 = 6;
    public const int ITEM_CATEGORY_DUMMY_7 = 7;
    public const int ITEM_CATEGORY_DUMMY_8 = 8;
    public const int ITEM_CATEGORY_QUEST = 9;
    public const int ITEM_CATEGORY_MAX = 10;
    /// <summary>
    /// Item types 0 to 12. By name, codes 0 to 4 are weapons, 5 to 9 armours and 10 to 12 jewels in
    /// three grades. ITEM_TYPE_MAX (13) is the count and an exclusive upper bound.
    /// </summary>
    public const int ITEM_TYPE_SWORD = 0;
    public const int ITEM_TYPE_AXE = 1;
    public const int ITEM_TYPE_ROD = 2;
    public const int ITEM_TYPE_STAFF = 3;
    public const int ITEM_TYPE_BLADE = 4;
    public const int ITEM_TYPE_L_ARMOR = 5;
    public const int ITEM_TYPE_H_ARMOR = 6;
    public const int ITEM_TYPE_ROBE = 7;
    public const int ITEM_TYPE_CLOAK = 8;
    public const int ITEM_TYPE_N_ARMOR = 9;
    public const int ITEM_TYPE_JEWEL_CRACK = 10;
    public const int ITEM_TYPE_JEWEL_NORMAL = 11;
    public const int ITEM_TYPE_JEWEL_PERFECT = 12;
    public const int ITEM_TYPE_MAX = 13;
    /// <summary>
    /// Item parameter selectors. NONE is 0 and the stats run from ATTACK (1) to S_DEFENSE (10).
    /// </summary>
    public const int ITEM_PARAM_TYPE_NONE = 0;
    public const int ITEM_PARAM_TYPE_ATTACK = 1;
    public const int ITEM_PARAM_TYPE_HIT = 2;
    public const int ITEM_PARAM_TYPE_PARRY = 3;
    public const int ITEM_PARAM_TYPE_CRITICAL = 4;
    public const int ITEM_PARAM_TYPE_HP = 5;
    public const int ITEM_PARAM_TYPE_SP = 6;
    public const int ITEM_PARAM_TYPE_SP_RECOVER = 7;
    public const int ITEM_PARAM_TYPE_DEFENSE = 8;
    public const int ITEM_PARAM_TYPE_M_DEFENSE = 9;
    public const int ITEM_PARAM_TYPE_S_DEFENSE = 10;
    /// <summary>
    /// Job equipment classes 0 to 2, plus ALL (3) for items any job can equip. JOB_EQUIP_MAX (4)
    /// counts the ALL entry as well.
    /// </summary>
    public const int JOB_EQUIP_SWORDSMAN = 0;
    public const int JOB_EQUIP_WARRIOR = 1;
    public const int JOB_EQUIP_MAGE = 2;
    public const int JOB_EQUIP_ALL = 3;
    public const int JOB_EQUIP_MAX = 4;
    /// <summary>
    /// Gem colour codes in multiples of 10000: RED 10000, BLUE 20000, GREEN 30000. The colour index
    /// is the value divided by 10000, for example 20000 / 10000 = 2 for BLUE.
    /// </summary>
    public const int GEM_TYPE_RED = 10000;
    public const int GEM_TYPE_BLUE = 20000;
    public const int GEM_TYPE_GREEN = 30000;
    /// <summary>
    /// Highest item level, 20. This equals SKILL_LEVEL_MAX.
    /// </summary>
    public const int ITEM_LEVEL_MAX = 20;
    /// <summary>
    /// Commander and monster levels share the inclusive range 1 to 99, which is 99 distinct levels.
    /// A level of 0 is outside both ranges.
    /// </summary>
    public const int COMMANDER_LEVEL_MIN = 1;
    public const int COMMANDER_LEVEL_MAX = 99;
    public const int MONSTER_LEVEL_MIN = 1;
    public const int MONSTER_LEVEL_MAX = 99;
    /// <summary>
    /// Default head count of 100 for a monster. It is well below MONSTER_MAX_HEAD_COUNT (9999).
    /// </summary>
    public const int MONSTER_DEFAULT_HEADCOUNT = 100;
    /// <summary>
    /// Skill slots a monster can equip: 3 for S size, 4 for L size and 5 for the lower-L entry. The
    /// tagged variants are 3, 4 and 5. MONSTER_SKILL_EQUIP_MAX (5) equals the largest of these, so
    /// a 5-slot buffer holds any of them.
    /// </summary>
    public const int MONSTER_SKILL_S_SIZE_EQUIP_MAX = 3;
    public const int MONSTER_SKILL_L_SIZE_EQUIP_MAX = 4;
    public const int MONSTER_SKILL_LOWER_L_SIZE_EQUIP_MAX = 5;
    public const int MONSTER_SKILL_EQUIP_MAX_JSON_1_4_9_LATER = 4;
    public const int MONSTER_SKILL_EQUIP_MAX_JSON_1_4_15_LATER = 5;
    public const int MONSTER_SKILL_EQUIP_MAX_1_4_9_BEFORE = 3;
    public const int MONSTER_SKILL_EQUIP_MAX = 5;
    /// <summary>
    /// Five command slots for a commander, and five awake command slots. The five
    /// COMMANDER_AWAKE_COMMAND_ID_* values fill the awake slots one to one.
    /// </summary>
    public const int COMMANDER_COMMAND_EQUIP_MAX = 5;
    public const int COMMANDER_AWAKE_COMMAND_EQUIP_MAX = 5;
    /// <summary>
    /// Item cap of 150 per user. ITEM_HOLD_DEFAULT_NUM, declared further down, is a separate value
    /// of 100.
    /// </summary>
    public const int USER_ITEM_MAX = 150;
    /// <summary>
    /// Monster and item capacity can both be raised up to level 5.
    /// </summary>
    public const int MONSTER_CAPACITY_LEVEL_MAX = 5;
    public const int ITEM_CAPACITY_LEVEL_MAX = 5;
    /// <summary>
    /// At most 10 towns per user and 5 decks per town.
    /// </summary>
    public const int USER_TOWN_MAX = 10;
    public const int TOWN_DECK_MAX = 5;
    /// <summary>
    /// Fixed commander ID given at game start. It is below COMMANDER_START_ID_FOR_TEST (90000000),
    /// so it falls outside the test range.
    /// </summary>
    public const int GAME_START_COMMANDER_ID = 20200102;
    public const int GAME_START_CONSUME_ITEM_NUM = 5;
    /// <summary>
    /// Officer status: 0 free, 1 agreement, 2 waiting.
    /// </summary>
    public const int OFFICER_STATUS_TYPE_FREE = 0;
    public const int OFFICER_STATUS_TYPE_AGREEMENT = 1;
    public const int OFFICER_STATUS_TYPE_WAIT = 2;
    /// <summary>
    /// Deck positions numbered row by row: the front row is 0 to 2 and the back row is 3 to 5, each
    /// ordered left, center, right. Row is position / 3 and column is position % 3. For BACK_CENTER
    /// (4), that gives row 1 and column 1. DECK_POSITION_MAX (6) is the slot count.
    /// </summary>
    public const int DECK_POSITION_FRONT_LEFT = 0;
    public const int DECK_POSITION_FRONT_CENTER = 1;
    public const int DECK_POSITION_FRONT_RIGHT = 2;
    public const int DECK_POSITION_BACK_LEFT = 3;
    public const int DECK_POSITION_BACK_CENTER = 4;
    public const int DECK_POSITION_BACK_RIGHT = 5;
    public const int DECK_POSITION_MAX = 6;
    /// <summary>
    /// Bit masks for deck positions, each equal to 1 shifted left by the matching DECK_POSITION_*
    /// value. FRONT_LEFT (0) gives 1 and BACK_RIGHT (5) gives 32. The front row combined is 1|2|4 =
    /// 7, the back row is 8|16|32 = 56, and all six together are 63.
    /// </summary>
    public const int DECK_POS_MASK_FRONT_LEFT = 1;
    public const int DECK_POS_MASK_FRONT_CENTER = 2;
    public const int DECK_POS_MASK_FRONT_RIGHT = 4;
    public const int DECK_POS_MASK_BACK_LEFT = 8;
    public const int DECK_POS_MASK_BACK_CENTER = 16;
    public const int DECK_POS_MASK_BACK_RIGHT = 32;
    /// <summary>
    /// Triggers for field effects 0 to 4. MONSTER_MOVE, MONSTER_SKILL and MONSTER_NOMAL_ATTACK (2
    /// to 4) appear in the same order in the FIELD_EFFECT_* entries of SKILL_FUNC_TYPE_* and
    /// COMMAND_FUNC_TYPE_*.
    /// </summary>
    public const int FIELD_EFFECT_TRIGGER_TYPE_TURN_START = 0;
    public const int FIELD_EFFECT_TRIGGER_TYPE_TURN_END = 1;
    public const int FIELD_EFFECT_TRIGGER_TYPE_MONSTER_MOVE = 2;
    public const int FIELD_EFFECT_TRIGGER_TYPE_MONSTER_SKILL = 3;
    public const int FIELD_EFFECT_TRIGGER_TYPE_MONSTER_NOMAL_ATTACK = 4;
    /// <summary>
    /// A unit holds six monsters, which equals DECK_POSITION_MAX. A town holds 8 units, or 9 under
    /// the variant tagged in the name.
    /// </summary>
    public const int MONSTER_IN_UNIT_NUM = 6;
    public const int UNIT_IN_TOWN_NUM = 8;
    public const int UNIT_IN_TOWN_NUM_GAME_VERSION_F_LATER = 9;
    /// <summary>
    /// Status points granted per level: 1.
    /// </summary>
    public const int STATUSPOINT_PER_LEVEL = 1;
    /// <summary>
    /// Friend list cap of 100, pending friend request cap of 20, and block list cap of 100.
    /// </summary>
    public const int FRIEND_MAX = 100;
    public const int FRIEND_REQ_LIST_MAX = 20;
    public const int BLOCKUSER_MAX = 100;
    /// <summary>
    /// The field map spans -1200 to 1200 inclusive on both axes, so each side is 1200 - (-1200) + 1
    /// = 2401 cells with coordinate 0 in the middle. A change to XMIN, XMAX, YMIN or YMAX must be
    /// matched by a change to the width and height.
    /// </summary>
    public const int FIELDMAP_WIDTH = 2401;
    public const int FIELDMAP_HEIGHT = 2401;
    public const int FIELDMAP_XMIN = -1200;
    public const int FIELDMAP_XMAX = 1200;
    public const int FIELDMAP_YMIN = -1200;
    public const int FIELDMAP_YMAX = 1200;
    /// <summary>
    /// Field area count 36, and the two area selection layouts: 0 default, 1 two by two.
    /// </summary>
    public const int FIELD_AREA_MAX = 36;
    public const int FIELD_AREA_SELECT_TYPE_DEFAULT = 0;
    public const int FIELD_AREA_SELECT_TYPE_2X2 = 1;
    /// <summary>
    /// Sentinel coordinates for off-map places. They lie between -99999 and -99980, far below
    /// FIELDMAP_XMIN and FIELDMAP_YMIN (-1200), so they never equal a real cell.
    /// </summary>
    public const int FIELDMAP_GATE_POS_X = -99999;
    public const int FIELDMAP_GATE_POS_Y = -99999;
    public const int FIELDMAP_ARENA_POS_X = -99990;
    public const int FIELDMAP_ARENA_POS_Y = -99990;
    /// <summary>
    /// Y sentinels for the four exam categories, each equal to -99980 minus the
    /// ARENA_EXAM_CATEGORY_* value. LAND (0) gives -99980 and EXTRA (3) gives -99983.
    /// </summary>
    public const int FIELDMAP_ARENA_EXAM_LAND_Y = -99980;
    public const int FIELDMAP_ARENA_EXAM_TOWER_Y = -99981;
    public const int FIELDMAP_ARENA_EXAM_AUTH_Y = -99982;
    public const int FIELDMAP_ARENA_EXAM_EXTRA_Y = -99983;
    /// <summary>
    /// Field ID reserved for the arena, 9999999.
    /// </summary>
    public const int FIELD_ID_ARENA = 9999999;
    /// <summary>
    /// Two thresholds, 30 and 50, with the _L variant the larger one.
    /// </summary>
    public const int ARENA_DUEL_RANK_KAKUSA = 30;
    public const int ARENA_DUEL_RANK_KAKUSA_L = 50;
    /// <summary>
    /// Upper limits for field map tile types: 9 levels and 3 variations.
    /// </summary>
    public const int FIELDMAP_TYPE_LEVEL_MAX = 9;
    public const int FIELDMAP_TYPE_VARIATION_MAX = 3;
    /// <summary>
    /// Population density levels. Each level number is its value plus one, so LV3 is 2.
    /// FIELD_AREA_POPULATION_DENSITY_MAX (5) is the count.
    /// </summary>
    public const int FIELD_AREA_POPULATION_DENSITY_LV1 = 0;
    public const int FIELD_AREA_POPULATION_DENSITY_LV2 = 1;
    public const int FIELD_AREA_POPULATION_DENSITY_LV3 = 2;
    public const int FIELD_AREA_POPULATION_DENSITY_LV4 = 3;
    public const int FIELD_AREA_POPULATION_DENSITY_LV5 = 4;
    public const int FIELD_AREA_POPULATION_DENSITY_MAX = 5;
    /// <summary>
    /// Field name IDs 0 to 10. Codes 0 to 6 follow FIELDMAP_TYPE_* except at 3, where this list
    /// names ARMY and the map type is FORTRESS. For the fortress kinds, CATAPULT to DEFENSE are
    /// FORTRESS_TYPE_* + 6: DEFENSE (4) becomes 10. ARMY does not follow that rule, being 3 here
    /// against FORTRESS_TYPE_ARMY 0.
    /// </summary>
    public const int FIELD_NAME_ID_EMPTY = 0;
    public const int FIELD_NAME_ID_LAND = 1;
    public const int FIELD_NAME_ID_CASTLE = 2;
    public const int FIELD_NAME_ID_ARMY = 3;
    public const int FIELD_NAME_ID_TOWER = 4;
    public const int FIELD_NAME_ID_POND = 5;
    public const int FIELD_NAME_ID_SWAMP = 6;
    public const int FIELD_NAME_ID_CATAPULT = 7;
    public const int FIELD_NAME_ID_PRODUCT = 8;
    public const int FIELD_NAME_ID_SEARCH = 9;
    public const int FIELD_NAME_ID_DEFENSE = 10;
    /// <summary>
    /// Map tile types 0 to 6. FIELDMAP_TYPE_MAX (7) is the count.
    /// </summary>
    public const int FIELDMAP_TYPE_EMPTY = 0;
    public const int FIELDMAP_TYPE_LAND = 1;
    public const int FIELDMAP_TYPE_CASTLE = 2;
    public const int FIELDMAP_TYPE_FORTRESS = 3;
    public const int FIELDMAP_TYPE_TOWER = 4;
    public const int FIELDMAP_TYPE_POND = 5;
    public const int FIELDMAP_TYPE_SWAMP = 6;
    public const int FIELDMAP_TYPE_MAX = 7;
    /// <summary>
    /// Ownership attribute of a field cell, relative to the viewing player, from EMPTY (0) to
    /// MY_ALLIANCE_SLAVE (8).
    /// </summary>
    public const int FIELD_ATTR_EMPTY = 0;
    public const int FIELD_ATTR_MINE = 1;
    public const int FIELD_ATTR_MY_ALLIANCE = 2;
    public const int FIELD_ATTR_ENEMY = 3;
    public const int FIELD_ATTR_MY_SLAVE = 4;
    public const int FIELD_ATTR_MY_MASTER = 5;
    public const int FIELD_ATTR_MY_MASTER_SLAVE = 6;
    public const int FIELD_ATTR_ENEMY_SLAVE = 7;
    public const int FIELD_ATTR_MY_ALLIANCE_SLAVE = 8;
    /// <summary>
    /// Relation between alliances: 0 none, 1 friendly, 2 inviolability, 3 enemy.
    /// </summary>
    public const int FIELD_AL_RELATION_NONE = 0;
    public const int FIELD_AL_RELATION_FRIENDLY = 1;
    public const int FIELD_AL_RELATION_INVIOLABILITY = 2;
    public const int FIELD_AL_RELATION_ENEMY = 3;
    /// <summary>
    /// Fortress kinds 0 to 4. FORTRESS_TYPE_MAX (5) is the count.
    /// </summary>
    public const int FORTRESS_TYPE_ARMY = 0;
    public const int FORTRESS_TYPE_CATAPULT = 1;
    public const int FORTRESS_TYPE_PRODUCT = 2;
    public const int FORTRESS_TYPE_SEARCH = 3;
    public const int FORTRESS_TYPE_DEFENSE = 4;
    public const int FORTRESS_TYPE_MAX = 5;
    /// <summary>
    /// The visible map window is 21 by 21 cells. An odd size gives a single center cell with 10
    /// cells on each side (2 × 10 + 1 = 21).
    /// </summary>
    public const int FIELDMAP_VIEW_WIDTH = 21;
    public const int FIELDMAP_VIEW_HEIGHT = 21;
    /// <summary>
    /// Bookmark cap of 20, with a separate older cap of 10. Bookmark names are limited to 50
    /// characters.
    /// </summary>
    public const int FIELD_BOOKMARK_MAX = 20;
    public const int FIELD_BOOKMARK_MAX_OLD = 10;
    public const int FIELD_BOOKMARK_NAME_MAX_LENGTH = 50;
    /// <summary>
    /// Dungeon level constants 6, 7, 8 and a debris count of 9, declared as separate values with no
    /// formula linking them.
    /// </summary>
    public const int DUNGEON_LEVEL_SIZE = 6;
    public const int DUNGEON_LEVEL_NORMAL_DEBRIS = 7;
    public const int DUNGEON_LEVEL_CENTER_DEBRIS = 8;
    public const int DUNGEON_DEBRIS_NUM = 9;
    /// <summary>
    /// Town tile grid of 64 by 64, which is 4096 cells.
    /// </summary>
    public const int TOWNTILE_WIDTH = 64;
    public const int TOWNTILE_HEIGHT = 64;
    /// <summary>
    /// Stair count 28 and town area cap 35.
    /// </summary>
    public const int STAIRS_NUM = 28;
    public const int TOWN_AREA_MAX = 35;
    /// <summary>
    /// Skill types: ACTIVE 0 and START_UP 1. COMMAND_TYPE_* repeats the same two values.
    /// </summary>
    public const int SKILL_TYPE_ACTIVE = 0;
    public const int SKILL_TYPE_START_UP = 1;
    /// <summary>
    /// Skill target types 0 to 9. This numbering differs from COMMAND_TARGET_TYPE_*: here 2 is SELF
    /// and 3 is FRIENDLY, while for commands 2 is FRIENDLY. A target type cannot be passed between
    /// skills and commands unchanged.
    /// </summary>
    public const int SKILL_TARGET_TYPE_ENEMY = 0;
    public const int SKILL_TARGET_TYPE_ENEMY_ALL = 1;
    public const int SKILL_TARGET_TYPE_SELF = 2;
    public const int SKILL_TARGET_TYPE_FRIENDLY = 3;
    public const int SKILL_TARGET_TYPE_FRIENDLY_ALL = 4;
    public const int SKILL_TARGET_TYPE_FRIENDLY_SELF = 5;
    public const int SKILL_TARGET_TYPE_FRIENDLY_SELF_ALL = 6;
    public const int SKILL_TARGET_TYPE_ENEMY_FRIENDLY = 7;
    public const int SKILL_TARGET_TYPE_ENEMY_FRIENDLY_ALL = 8;
    public const int SKILL_TARGET_TYPE_ENEMY_RANGE_ALL = 9;
    /// <summary>
    /// Secondary target shapes 0 to 7. NONE is 0, and shape entries come in pairs with an _ALL form
    /// one higher (ADJACENT 3 and ADJACENT_ALL 4, CROSS 5 and CROSS_ALL 6).
    /// </summary>
    public const int SKILL_TARGET_SUB_NONE = 0;
    public const int SKILL_TARGET_SUB_ROW_ALL = 1;
    public const int SKILL_TARGET_SUB_COLUMN_ALL = 2;
    public const int SKILL_TARGET_SUB_ADJACENT = 3;
    public const int SKILL_TARGET_SUB_ADJACENT_ALL = 4;
    public const int SKILL_TARGET_SUB_CROSS = 5;
    public const int SKILL_TARGET_SUB_CROSS_ALL = 6;
    public const int SKILL_TARGET_SUB_REDUCTION = 7;
    /// <summary>
    /// Skill target races. ALL is 0, the nine base races take 1 to 9, and named sub-races follow
    /// from GOBLIN (10) to SAHUAGIN (21). CONDITION_TYPE_RACE_* and SKILL_INVOKE_REQUIRED_RACE_*
    /// use exactly the same 1 to 21 numbering, value for value. COMMAND_TARGET_RACE_* agrees only
    /// up to 13.
    /// </summary>
    public const int SKILL_TARGET_RACE_ALL = 0;
    public const int SKILL_TARGET_RACE_INSECT = 1;
    public const int SKILL_TARGET_RACE_BEAST = 2;
    public const int SKILL_TARGET_RACE_DEMIHUMAN = 3;
    public const int SKILL_TARGET_RACE_UNDEAD = 4;
    public const int SKILL_TARGET_RACE_SPIRIT = 5;
    public const int SKILL_TARGET_RACE_CRYPTID = 6;
    public const int SKILL_TARGET_RACE_GIANT = 7;
    public const int SKILL_TARGET_RACE_DEVIL = 8;
    public const int SKILL_TARGET_RACE_DRAGON = 9;
    public const int SKILL_TARGET_RACE_GOBLIN = 10;
    public const int SKILL_TARGET_RACE_WOLF = 11;
    public const int SKILL_TARGET_RACE_ANT = 12;
    public const int SKILL_TARGET_RACE_CENTAURUS = 13;
    public const int SKILL_TARGET_RACE_BEE = 14;
    public const int SKILL_TARGET_RACE_SADAKO = 15;
    public const int SKILL_TARGET_RACE_DWARF = 16;
    public const int SKILL_TARGET_RACE_WEREWOLF = 17;
    public const int SKILL_TARGET_RACE_CRAWLER = 18;
    public const int SKILL_TARGET_RACE_UNKNOWN = 19;
    public const int SKILL_TARGET_RACE_LIZARDMAN = 20;
    public const int SKILL_TARGET_RACE_SAHUAGIN = 21;
    /// <summary>
    /// Skill target ranges. 0 is every cell, 1 and 2 the front and back rows, 3 to 5 the left,
    /// center and right columns, and 6 to 11 single cells. Each single-cell code is the matching
    /// DECK_POSITION_* plus 6, so BACK_CENTER (4) becomes 10. COMMAND_TARGET_RANGE_* repeats these
    /// values.
    /// </summary>
    public const int SKILL_TARGET_RANGE_ALL = 0;
    public const int SKILL_TARGET_RANGE_FRONT_ALL = 1;
    public const int SKILL_TARGET_RANGE_BACK_ALL = 2;
    public const int SKILL_TARGET_RANGE_LEFT_ALL = 3;
    public const int SKILL_TARGET_RANGE_CENTER_ALL = 4;
    public const int SKILL_TARGET_RANGE_RIGHT_ALL = 5;
    public const int SKILL_TARGET_RANGE_FRONT_LEFT = 6;
    public const int SKILL_TARGET_RANGE_FRONT_CENTER = 7;
    public const int SKILL_TARGET_RANGE_FRONT_RIGHT = 8;
    public const int SKILL_TARGET_RANGE_BACK_LEFT = 9;
    public const int SKILL_TARGET_RANGE_BACK_CENTER = 10;
    public const int SKILL_TARGET_RANGE_BACK_RIGHT = 11;
    /// <summary>
    /// Extra range filter by action state: 0 none, 1 has already acted, 2 has not acted.
    /// </summary>
    public const int SKILL_SUB_TARGET_RANGE_NONE = 0;
    public const int SKILL_SUB_TARGET_RANGE_ACTION_ALREADY = 1;
    public const int SKILL_SUB_TARGET_RANGE_NOT_ACTION = 2;
    /// <summary>
    /// Target size filter: ALL 0, L 1, S 2. The size codes differ between lists: MONSTER_SIZE_*
    /// uses S 0 and L 1, and SKILL_INVOKE_REQUIRED_SIZE_* uses S 1 and L 2. Each size value must be
    /// translated when it moves from one list to another.
    /// </summary>
    public const int SKILL_TARGET_SIZE_ALL = 0;
    public const int SKILL_TARGET_SIZE_L = 1;
    public const int SKILL_TARGET_SIZE_S = 2;
    /// <summary>
    /// Target priority. RANDOM is 0. From 1 to 10, each stat has an odd HIGH code followed by an
    /// even LOW code, in the order HP, ATK, DEF, INT, AGI: ATK_HIGH is 3 and ATK_LOW is 4. FRONT
    /// and BACK close the list at 11 and 12. COMMAND_TARGET_PRIORITY_* uses the same values.
    /// </summary>
    public const int SKILL_TARGET_PRIORITY_RANDOM = 0;
    public const int SKILL_TARGET_PRIORITY_HP_HIGH = 1;
    public const int SKILL_TARGET_PRIORITY_HP_LOW = 2;
    public const int SKILL_TARGET_PRIORITY_ATK_HIGH = 3;
    public const int SKILL_TARGET_PRIORITY_ATK_LOW = 4;
    public const int SKILL_TARGET_PRIORITY_DEF_HIGH = 5;
    public const int SKILL_TARGET_PRIORITY_DEF_LOW = 6;
    public const int SKILL_TARGET_PRIORITY_INT_HIGH = 7;
    public const int SKILL_TARGET_PRIORITY_INT_LOW = 8;
    public const int SKILL_TARGET_PRIORITY_AGI_HIGH = 9;
    public const int SKILL_TARGET_PRIORITY_AGI_LOW = 10;
    public const int SKILL_TARGET_PRIORITY_FRONT = 11;
    public const int SKILL_TARGET_PRIORITY_BACK = 12;
    /// <summary>
    /// Skill kinds 0 to 7. Codes 0 to 5 match DAMAGE_TYPE_* by name and value, from NONE to
    /// BOMB_CROSS. At 6 this list has ATTACK_ALL while DAMAGE_TYPE has RANGE_ALL, and 7 is SHIFT
    /// here against ALL there. Only 0 to 5 carry over unchanged between the two lists.
    /// </summary>
    public const int SKILL_KIND_NONE = 0;
    public const int SKILL_KIND_ATTACK_NORMAL = 1;
    public const int SKILL_KIND_ATTACK_PIERCE = 2;
    public const int SKILL_KIND_ATTACK_CLEAVE = 3;
    public const int SKILL_KIND_ATTACK_BOMB_ALL = 4;
    public const int SKILL_KIND_ATTACK_BOMB_CROSS = 5;
    public const int SKILL_KIND_ATTACK_ALL = 6;
    public const int SKILL_KIND_SHIFT = 7;
    /// <summary>
    /// Condition codes. NONE is 0, races take 1 to 21 in the SKILL_TARGET_RACE_* numbering, phases
    /// take 22 to 25, MONSTER is 26, and sizes S and L are 27 and 28.
    /// </summary>
    public const int CONDITION_TYPE_NONE = 0;
    public const int CONDITION_TYPE_RACE_INSECT = 1;
    public const int CONDITION_TYPE_RACE_BEAST = 2;
    public const int CONDITION_TYPE_RACE_DEMIHUMAN = 3;
    public const int CONDITION_TYPE_RACE_UNDEAD = 4;
    public const int CONDITION_TYPE_RACE_SPIRIT = 5;
    public const int CONDITION_TYPE_RACE_CRYPTID = 6;
    public const int CONDITION_TYPE_RACE_GIANT = 7;
    public const int CONDITION_TYPE_RACE_DEVIL = 8;
    public const int CONDITION_TYPE_RACE_DRAGON = 9;
    public const int CONDITION_TYPE_RACE_GOBLIN = 10;
    public const int CONDITION_TYPE_RACE_WOLF = 11;
    public const int CONDITION_TYPE_RACE_ANT = 12;
    public const int CONDITION_TYPE_RACE_CENTAURUS = 13;
    public const int CONDITION_TYPE_RACE_BEE = 14;
    public const int CONDITION_TYPE_RACE_SADAKO = 15;
    public const int CONDITION_TYPE_RACE_DWARF = 16;
    public const int CONDITION_TYPE_RACE_WEREWOLF = 17;
    public const int CONDITION_TYPE_RACE_CRAWLER = 18;
    public const int CONDITION_TYPE_RACE_UNKNOWN = 19;
    public const int CONDITION_TYPE_RACE_LIZARDMAN = 20;
    public const int CONDITION_TYPE_RACE_SAHUAGIN = 21;
    public const int CONDITION_TYPE_PHASE_PASSIVE = 22;
    public const int CONDITION_TYPE_PHASE_MAP = 23;
    public const int CONDITION_TYPE_PHASE_START_UP = 24;
    public const int CONDITION_TYPE_PHASE_TURN = 25;
    public const int CONDITION_TYPE_MONSTER = 26;
    public const int CONDITION_TYPE_SIZE_S = 27;
    public const int CONDITION_TYPE_SIZE_L = 28;
    /// <summary>
    /// Skill effect codes, contiguous from 0 to 291 with one code per line. Several families repeat
    /// a base list at a fixed offset, as noted at their first entries. A new code must be appended
    /// after the last value so that existing values keep their meaning.
    /// </summary>
    public const int SKILL_FUNC_TYPE_NONE = 0;
    /// <summary>
    /// The stat modifiers 3 to 14 list ATK, DEF, AGI, INT, SIEGE and RANGE first as UP (3 to 8) and
    /// then in the same order as DOWN (9 to 14). Each DOWN code is its UP code plus 6: for DEF, 4 +
    /// 6 = 10.
    /// </summary>
    public const int SKILL_FUNC_TYPE_SKL_UP_PHY_INSTANT = 1;
    public const int SKILL_FUNC_TYPE_AGI_UP_PHY_INSTANT = 2;
    public const int SKILL_FUNC_TYPE_ATK_UP_PHY = 3;
    public const int SKILL_FUNC_TYPE_DEF_UP_PHY = 4;
    public const int SKILL_FUNC_TYPE_AGI_UP_PHY = 5;
    public const int SKILL_FUNC_TYPE_INT_UP_PHY = 6;
    public const int SKILL_FUNC_TYPE_SIEGE_UP_PHY = 7;
    public const int SKILL_FUNC_TYPE_RANGE_UP_PHY = 8;
    public const int SKILL_FUNC_TYPE_ATK_DOWN_PHY = 9;
    public const int SKILL_FUNC_TYPE_DEF_DOWN_PHY = 10;
    public const int SKILL_FUNC_TYPE_AGI_DOWN_PHY = 11;
    public const int SKILL_FUNC_TYPE_INT_DOWN_PHY = 12;
    public const int SKILL_FUNC_TYPE_SIEGE_DOWN_PHY = 13;
    public const int SKILL_FUNC_TYPE_RANGE_DOWN_PHY = 14;
    public const int SKILL_FUNC_TYPE_OPENING_AGI_UP_PHY = 15;
    /// <summary>
    /// Guard, barrier and counter effects, followed by the NATURAL attack forms 21 to 27. These
    /// codes 15 to 48 equal COMMAND_FUNC_TYPE_* minus 40 for the same name, so GUARD is 16 here and
    /// 56 there.
    /// </summary>
    public const int SKILL_FUNC_TYPE_GUARD = 16;
    public const int SKILL_FUNC_TYPE_BARRIER = 17;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE = 18;
    public const int SKILL_FUNC_TYPE_COUNTER_PIERCE = 19;
    public const int SKILL_FUNC_TYPE_COUNTER_CLEAVE = 20;
    public const int SKILL_FUNC_TYPE_NATURAL_PIERCE = 21;
    public const int SKILL_FUNC_TYPE_NATURAL_CLEAVE = 22;
    public const int SKILL_FUNC_TYPE_NATURAL_BOMB_ALL = 23;
    public const int SKILL_FUNC_TYPE_NATURAL_BOMB_CROSS = 24;
    public const int SKILL_FUNC_TYPE_NATURAL_RANGE_ALL = 25;
    public const int SKILL_FUNC_TYPE_NATURAL_ATTACK_TWICE = 26;
    public const int SKILL_FUNC_TYPE_NATURAL_BACK_ATTACK = 27;
    /// <summary>
    /// BREAK codes 28 to 39 repeat the modifiers 3 to 14 in the same order at an offset of 25. For
    /// example, ATK_DOWN_PHY (9) pairs with ATK_DOWN_BREAK (9 + 25 = 34).
    /// </summary>
    public const int SKILL_FUNC_TYPE_ATK_UP_BREAK = 28;
    public const int SKILL_FUNC_TYPE_DEF_UP_BREAK = 29;
    public const int SKILL_FUNC_TYPE_AGI_UP_BREAK = 30;
    public const int SKILL_FUNC_TYPE_INT_UP_BREAK = 31;
    public const int SKILL_FUNC_TYPE_SIEGE_UP_BREAK = 32;
    public const int SKILL_FUNC_TYPE_RANGE_UP_BREAK = 33;
    public const int SKILL_FUNC_TYPE_ATK_DOWN_BREAK = 34;
    public const int SKILL_FUNC_TYPE_DEF_DOWN_BREAK = 35;
    public const int SKILL_FUNC_TYPE_AGI_DOWN_BREAK = 36;
    public const int SKILL_FUNC_TYPE_INT_DOWN_BREAK = 37;
    public const int SKILL_FUNC_TYPE_SIEGE_DOWN_BREAK = 38;
    public const int SKILL_FUNC_TYPE_RANGE_DOWN_BREAK = 39;
    public const int SKILL_FUNC_TYPE_GUARD_BREAK = 40;
    public const int SKILL_FUNC_TYPE_BARRIER_BREAK = 41;
    public const int SKILL_FUNC_TYPE_COUNTER_BREAK = 42;
    public const int SKILL_FUNC_TYPE_STAN_BREAK = 43;
    public const int SKILL_FUNC_TYPE_SKILL_BREAK = 44;
    public const int SKILL_FUNC_TYPE_NATURAL_BREAK = 45;
    /// <summary>
    /// Direct damage, heal, drain and STAN effects. The matching command codes stop following the
    /// offset of 40 after HP_HEAL_PHY_NOW (48): STAN is 51 here but 89 for commands.
    /// </summary>
    public const int SKILL_FUNC_TYPE_DAMAGE_ATTACK = 46;
    public const int SKILL_FUNC_TYPE_HP_HEAL_PHY = 47;
    public const int SKILL_FUNC_TYPE_HP_HEAL_PHY_NOW = 48;
    public const int SKILL_FUNC_TYPE_HP_DAMAGE_PHY = 49;
    public const int SKILL_FUNC_TYPE_HP_DRAIN_PHY = 50;
    public const int SKILL_FUNC_TYPE_STAN = 51;
    /// <summary>
    /// PF effects for ATK, DEF, AGI, INT, SIEGE and RANGE (52 to 57), in the same stat order as the
    /// UP modifiers 3 to 8, at an offset of 49. The matching COMMAND_FUNC_TYPE_PF_* codes are 90 to
    /// 95.
    /// </summary>
    public const int SKILL_FUNC_TYPE_PF_ATK_UP_DOWN_PHY = 52;
    public const int SKILL_FUNC_TYPE_PF_DEF_UP_DOWN_PHY = 53;
    public const int SKILL_FUNC_TYPE_PF_AGI_UP_DOWN_PHY = 54;
    public const int SKILL_FUNC_TYPE_PF_INT_UP_DOWN_PHY = 55;
    public const int SKILL_FUNC_TYPE_PF_SIEGE_UP_DOWN_PHY = 56;
    public const int SKILL_FUNC_TYPE_PF_RANGE_UP_DOWN_PHY = 57;
    /// <summary>
    /// Barrier-ignore, provoke, poison and chase-preparation effects, followed by the ADD_ forms
    /// (67 to 71). ADD_DEF_DOWN_PHY (67) comes before ADD_ATK_DOWN_PHY (68), so this group does not
    /// follow the ATK-first order used elsewhere.
    /// </summary>
    public const int SKILL_FUNC_TYPE_BARRIER_IGNORE = 58;
    public const int SKILL_FUNC_TYPE_BARRIER_ROB = 59;
    public const int SKILL_FUNC_TYPE_BARRIER_IGNORE_MYSELF = 60;
    public const int SKILL_FUNC_TYPE_CHASE_PREPARATION = 61;
    public const int SKILL_FUNC_TYPE_PROVOKE = 62;
    public const int SKILL_FUNC_TYPE_POISON = 63;
    public const int SKILL_FUNC_TYPE_DEADLY_POISON = 64;
    public const int SKILL_FUNC_TYPE_CHASE_PREPARATION_FRONT = 65;
    public const int SKILL_FUNC_TYPE_CHASE_PREPARATION_BACK = 66;
    public const int SKILL_FUNC_TYPE_ADD_DEF_DOWN_PHY = 67;
    public const int SKILL_FUNC_TYPE_ADD_ATK_DOWN_PHY = 68;
    public const int SKILL_FUNC_TYPE_ADD_AGI_DOWN_PHY = 69;
    public const int SKILL_FUNC_TYPE_ADD_INT_DOWN_PHY = 70;
    public const int SKILL_FUNC_TYPE_ADD_STAN = 71;
    public const int SKILL_FUNC_TYPE_CONST_SIEGE_UP_PHY = 72;
    public const int SKILL_FUNC_TYPE_COUNTER_STAN = 73;
    public const int SKILL_FUNC_TYPE_COUNTER_SKILL = 74;
    public const int SKILL_FUNC_TYPE_HP_ADD = 75;
    public const int SKILL_FUNC_TYPE_HP_ADD_NOW = 76;
    public const int SKILL_FUNC_TYPE_COUNTER_SKILL_EXEC = 77;
    public const int SKILL_FUNC_TYPE_DEATH_SKILL_EXEC = 78;
    public const int SKILL_FUNC_TYPE_COOPERATION = 79;
    /// <summary>
    /// Pairs of no-damage and hide effects, each for insects, bees or any target. The NO_DAMEGE
    /// code is even and its HIDE partner is the next odd number (80/81, 82/83, 84/85). The spelling
    /// NO_DAMEGE is part of the names.
    /// </summary>
    public const int SKILL_FUNC_TYPE_NO_DAMEGE_ALLY_INSECT = 80;
    public const int SKILL_FUNC_TYPE_HIDE_ALLY_INSECT = 81;
    public const int SKILL_FUNC_TYPE_NO_DAMEGE_ALLY_BEE = 82;
    public const int SKILL_FUNC_TYPE_HIDE_ALLY_BEE = 83;
    public const int SKILL_FUNC_TYPE_NO_DAMEGE = 84;
    public const int SKILL_FUNC_TYPE_HIDE = 85;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID = 86;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID = 87;
    public const int SKILL_FUNC_TYPE_STAN_INVALID = 88;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_COUNTER = 89;
    public const int SKILL_FUNC_TYPE_SKL_PHY_INSTANT = 90;
    public const int SKILL_FUNC_TYPE_NATURAL_GUARD_IGNORE = 91;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE_MYSELF = 92;
    /// <summary>
    /// The four skill seal effects in the order ACTIVE, ABILITY, START_UP, PASSIVE (93 to 96). The
    /// same order is repeated at fixed offsets: BREAK at +39 (132 to 135), INVALID at +80 (173 to
    /// 176) and REFLECTION at +99 (192 to 195).
    /// </summary>
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ACTIVE = 93;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ABILITY = 94;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_START_UP = 95;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_PASSIVE = 96;
    /// <summary>
    /// UPPER_BUFF_INVALID effects 97 to 106, from BASIC to CHASE. The REFLECTION forms (196 to 205)
    /// are each the base code plus 99. The INVALID forms exist only for BARRIER to CHASE (177 to
    /// 180), at an offset of 74.
    /// </summary>
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_BASIC = 97;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_ATK = 98;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_DEF = 99;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_AGI = 100;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_INT = 101;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_RANGE = 102;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER = 103;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_GUARD = 104;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_COUNTER = 105;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_CHASE = 106;
    public const int SKILL_FUNC_TYPE_RESURRECTION = 107;
    public const int SKILL_FUNC_TYPE_MYSELF_DAMAGE_MAX = 108;
    public const int SKILL_FUNC_TYPE_MYSELF_DAMAGE_NOW = 109;
    public const int SKILL_FUNC_TYPE_MYSELF_DAMAGE_CONST = 110;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE_BREAK = 111;
    public const int SKILL_FUNC_TYPE_BARRIER_IGNORE_BREAK = 112;
    /// <summary>
    /// The UNAVAILABLE effects for COUNTER, GUARD and BARRIER (113 to 115). Their INVALID forms are
    /// at +68 (181 to 183) and their REFLECTION forms at +93 (206 to 208). HEAL_INVALID (116) has
    /// its INVALID form at 184 and its REFLECTION form at 209.
    /// </summary>
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_COUNTER = 113;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_GUARD = 114;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_BARRIER = 115;
    public const int SKILL_FUNC_TYPE_HEAL_INVALID = 116;
    public const int SKILL_FUNC_TYPE_ADD_POISON = 117;
    public const int SKILL_FUNC_TYPE_ADD_DEADLY_POISON = 118;
    public const int SKILL_FUNC_TYPE_MAP_WEAPON_NO_DAMEGE = 119;
    public const int SKILL_FUNC_TYPE_HIDE_START_UP = 120;
    public const int SKILL_FUNC_TYPE_COUNTER_SKILL_SELF = 121;
    public const int SKILL_FUNC_TYPE_NATURAL_BARRIER_IGNORE = 122;
    public const int SKILL_FUNC_TYPE_CURE_STAN = 123;
    public const int SKILL_FUNC_TYPE_POISON_INVALID = 124;
    public const int SKILL_FUNC_TYPE_DEADLY_POISON_INVALID = 125;
    public const int SKILL_FUNC_TYPE_CURE_POISON = 126;
    public const int SKILL_FUNC_TYPE_CURE_DEADLY_POISON = 127;
    /// <summary>
    /// BASIC_UP_PHY and BASIC_DOWN_PHY are appended at 128 and 129, outside the 3 to 14 modifier
    /// block. Offset rules for that block therefore do not cover them.
    /// </summary>
    public const int SKILL_FUNC_TYPE_BASIC_UP_PHY = 128;
    public const int SKILL_FUNC_TYPE_BASIC_DOWN_PHY = 129;
    public const int SKILL_FUNC_TYPE_NO_DAMEGE_ALLY_ALL = 130;
    public const int SKILL_FUNC_TYPE_HIDE_ALLY_ALL = 131;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ACTIVE_BREAK = 132;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ABILITY_BREAK = 133;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_START_UP_BREAK = 134;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_PASSIVE_BREAK = 135;
    public const int SKILL_FUNC_TYPE_HEAL_INVALID_BREAK = 136;
    public const int SKILL_FUNC_TYPE_ADD_HP_DRAIN = 137;
    public const int SKILL_FUNC_TYPE_ADD_HP_DRAIN_LIMIT_OVER = 138;
    public const int SKILL_FUNC_TYPE_SLOW = 139;
    public const int SKILL_FUNC_TYPE_AVOID = 140;
    public const int SKILL_FUNC_TYPE_RE_ACT = 141;
    /// <summary>
    /// Three six-entry families in the order BASIC, ATK, DEF, AGI, INT, RANGE: BUFF_INVALID_BREAK
    /// (142 to 147), BUFF_INVALID_INVALID (153 to 158, an offset of 11) and PREVENTION_BUFF_INVALID
    /// (161 to 166, an offset of 19).
    /// </summary>
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_BASIC = 142;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_ATK = 143;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_DEF = 144;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_AGI = 145;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_INT = 146;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_BREAK_RANGE = 147;
    public const int SKILL_FUNC_TYPE_DECOY = 148;
    public const int SKILL_FUNC_TYPE_ILLUSION = 149;
    public const int SKILL_FUNC_TYPE_BLIND = 150;
    public const int SKILL_FUNC_TYPE_REDUCTION = 151;
    public const int SKILL_FUNC_TYPE_KILL_BONUS = 152;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_BASIC = 153;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_ATK = 154;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_DEF = 155;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_AGI = 156;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_INT = 157;
    public const int SKILL_FUNC_TYPE_BUFF_INVALID_INVALID_RANGE = 158;
    public const int SKILL_FUNC_TYPE_PREVENTION_POISON = 159;
    public const int SKILL_FUNC_TYPE_PREVENTION_DEADLY_POISON = 160;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_BASIC = 161;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_ATK = 162;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_DEF = 163;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_AGI = 164;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_INT = 165;
    public const int SKILL_FUNC_TYPE_PREVENTION_BUFF_INVALID_RANGE = 166;
    public const int SKILL_FUNC_TYPE_ENDURE = 167;
    public const int SKILL_FUNC_TYPE_CHARM = 168;
    public const int SKILL_FUNC_TYPE_CONFUSION = 169;
    public const int SKILL_FUNC_TYPE_EXP_BONUS = 170;
    /// <summary>
    /// Effects appended from 171 onward, each group keeping the order in which it was added rather
    /// than an offset pattern. Values in this tail must be looked up by name.
    /// </summary>
    public const int SKILL_FUNC_TYPE_BUFF_REVERSE = 171;
    public const int SKILL_FUNC_TYPE_FIXED_DAMAGE = 172;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ACTIVE_INVALID = 173;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ABILITY_INVALID = 174;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_START_UP_INVALID = 175;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_PASSIVE_INVALID = 176;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER_INVALID = 177;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_GUARD_INVALID = 178;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_COUNTER_INVALID = 179;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_CHASE_INVALID = 180;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_COUNTER_INVALID = 181;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_GUARD_INVALID = 182;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_BARRIER_INVALID = 183;
    public const int SKILL_FUNC_TYPE_HEAL_INVALID_INVALID = 184;
    public const int SKILL_FUNC_TYPE_SLOW_INVALID = 185;
    public const int SKILL_FUNC_TYPE_BLIND_INVALID = 186;
    public const int SKILL_FUNC_TYPE_REDUCTION_INVALID = 187;
    public const int SKILL_FUNC_TYPE_CHARM_INVALID = 188;
    /// <summary>
    /// REFLECTION effects 189 to 213. The seal and upper-buff reflections follow the offset rules
    /// from their base codes. The reflections of STAN, poison, slow, blind, reduction and charm are
    /// listed individually.
    /// </summary>
    public const int SKILL_FUNC_TYPE_STAN_REFLECTION = 189;
    public const int SKILL_FUNC_TYPE_POISON_REFLECTION = 190;
    public const int SKILL_FUNC_TYPE_DEADLY_POISON_REFLECTION = 191;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ACTIVE_REFLECTION = 192;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_ABILITY_REFLECTION = 193;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_START_UP_REFLECTION = 194;
    public const int SKILL_FUNC_TYPE_SKILL_SEALD_PASSIVE_REFLECTION = 195;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_BASIC_REFLECTION = 196;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_ATK_REFLECTION = 197;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_DEF_REFLECTION = 198;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_AGI_REFLECTION = 199;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_INT_REFLECTION = 200;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_RANGE_REFLECTION = 201;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER_REFLECTION = 202;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_GUARD_REFLECTION = 203;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_COUNTER_REFLECTION = 204;
    public const int SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_CHASE_REFLECTION = 205;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_COUNTER_REFLECTION = 206;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_GUARD_REFLECTION = 207;
    public const int SKILL_FUNC_TYPE_UNAVAILABLE_BARRIER_REFLECTION = 208;
    public const int SKILL_FUNC_TYPE_HEAL_INVALID_REFLECTION = 209;
    public const int SKILL_FUNC_TYPE_SLOW_REFLECTION = 210;
    public const int SKILL_FUNC_TYPE_BLIND_REFLECTION = 211;
    public const int SKILL_FUNC_TYPE_REDUCTION_REFLECTION = 212;
    public const int SKILL_FUNC_TYPE_CHARM_REFLECTION = 213;
    public const int SKILL_FUNC_TYPE_STAN_INVALID_SKILL = 214;
    public const int SKILL_FUNC_TYPE_FIXED_HC = 215;
    public const int SKILL_FUNC_TYPE_SKILL_COUNTER = 216;
    public const int SKILL_FUNC_TYPE_AVOID_SELF = 217;
    public const int SKILL_FUNC_TYPE_ADD_SKILL_SEALD_ACTIVE = 218;
    public const int SKILL_FUNC_TYPE_ADD_SKILL_SEALD_ABILITY = 219;
    public const int SKILL_FUNC_TYPE_NO_DAMEGE_10104803 = 220;
    public const int SKILL_FUNC_TYPE_HIDE_10104803 = 221;
    /// <summary>
    /// From FIX_AVOID onward, DOWN_BUFF_INVALID runs ATK, DEF, INT, AGI, RANGE (223 to 227). The
    /// matching COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_* codes put AGI before INT, so the two lists
    /// differ at the third and fourth entries.
    /// </summary>
    public const int SKILL_FUNC_TYPE_FIX_AVOID = 222;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID_ATK = 223;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID_DEF = 224;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID_INT = 225;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID_AGI = 226;
    public const int SKILL_FUNC_TYPE_DOWN_BUFF_INVALID_RANGE = 227;
    /// <summary>
    /// Field effects from 228 to 233. The code is 228 + 2 × (FIELD_EFFECT_TRIGGER_TYPE_* - 2), plus
    /// 1 for the NO_CANCEL form. For a MONSTER_SKILL trigger (3) with no cancel: 228 + 2 + 1 = 231.
    /// Command codes use the same formula from a base of 214.
    /// </summary>
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_MOVE_CANCEL = 228;
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_MOVE_NO_CANCEL = 229;
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_SKILL_CANCEL = 230;
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_SKILL_NO_CANCEL = 231;
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_NOMAL_ATTACK_CANCEL = 232;
    public const int SKILL_FUNC_TYPE_FIELD_EFFECT_MONSTER_NOMAL_ATTACK_NO_CANCEL = 233;
    public const int SKILL_FUNC_TYPE_SKILL_COUNTER_SELF = 234;
    public const int SKILL_FUNC_TYPE_BUFF_MIRROR_PARAM = 235;
    public const int SKILL_FUNC_TYPE_BUFF_MIRROR = 236;
    public const int SKILL_FUNC_TYPE_STEAL_BUFF_START_UP = 237;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE_SKILL = 238;
    public const int SKILL_FUNC_TYPE_DOUBLE_SKILL_ACTIVE = 239;
    public const int SKILL_FUNC_TYPE_DOUBLE_SKILL_ABILITY = 240;
    public const int SKILL_FUNC_TYPE_DOUBLE_SKILL_START_UP = 241;
    public const int SKILL_FUNC_TYPE_CHASE_SKILL = 242;
    public const int SKILL_FUNC_TYPE_ARMOUR = 243;
    public const int SKILL_FUNC_TYPE_SKILL_ARMOUR = 244;
    public const int SKILL_FUNC_TYPE_REGENERATE_HEAL = 245;
    public const int SKILL_FUNC_TYPE_REGENERATE_HEAL_NOW = 246;
    public const int SKILL_FUNC_TYPE_REGENERATE_ADD = 247;
    public const int SKILL_FUNC_TYPE_REGENERATE_ADD_NOW = 248;
    public const int SKILL_FUNC_TYPE_AVOID_IGNORE = 249;
    public const int SKILL_FUNC_TYPE_AVOID_IGNORE_PRE = 250;
    /// <summary>
    /// ROB_BUFF_PARAM for ATK, DEF, AGI, INT and RNG (251 to 255), in the same stat order as the UP
    /// modifiers, with RANGE abbreviated as RNG.
    /// </summary>
    public const int SKILL_FUNC_TYPE_ROB_BUFF_PARAM_ATK = 251;
    public const int SKILL_FUNC_TYPE_ROB_BUFF_PARAM_DEF = 252;
    public const int SKILL_FUNC_TYPE_ROB_BUFF_PARAM_AGI = 253;
    public const int SKILL_FUNC_TYPE_ROB_BUFF_PARAM_INT = 254;
    public const int SKILL_FUNC_TYPE_ROB_BUFF_PARAM_RNG = 255;
    public const int SKILL_FUNC_TYPE_BARRIER_IGNORE_PRE = 256;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE_PRE = 257;
    public const int SKILL_FUNC_TYPE_HEAL_ASSIST = 258;
    public const int SKILL_FUNC_TYPE_ALTER_EGO = 259;
    public const int SKILL_FUNC_TYPE_GUARD_IGNORE_BREAK_MYSELF = 260;
    public const int SKILL_FUNC_TYPE_CHASE_SKILL_FRONT = 261;
    public const int SKILL_FUNC_TYPE_ADD_UPPER_BUFF_INVALID_BARRIER = 262;
    public const int SKILL_FUNC_TYPE_ADD_UPPER_BUFF_INVALID_GUARD = 263;
    public const int SKILL_FUNC_TYPE_ADD_UNAVAILABLE_COUNTER = 264;
    public const int SKILL_FUNC_TYPE_ADD_BLIND = 265;
    public const int SKILL_FUNC_TYPE_PERCENTAGE_DAMAGE = 266;
    public const int SKILL_FUNC_TYPE_AVOID_IGNORE_SKILL = 267;
    public const int SKILL_FUNC_TYPE_AVOID_IGNORE_BREAK_MYSELF = 268;
    /// <summary>
    /// Curse effects in two triples, each in the order base, REFLECTION, INVALID: CURSE 269 to 271
    /// and DEADLY_CURSE 272 to 274. The ADD_ forms are 277 and 278.
    /// </summary>
    public const int SKILL_FUNC_TYPE_CURSE = 269;
    public const int SKILL_FUNC_TYPE_CURSE_REFLECTION = 270;
    public const int SKILL_FUNC_TYPE_CURSE_INVALID = 271;
    public const int SKILL_FUNC_TYPE_DEADLY_CURSE = 272;
    public const int SKILL_FUNC_TYPE_DEADLY_CURSE_REFLECTION = 273;
    public const int SKILL_FUNC_TYPE_DEADLY_CURSE_INVALID = 274;
    public const int SKILL_FUNC_TYPE_ARMOUR_BREAK = 275;
    public const int SKILL_FUNC_TYPE_ARMOUR_BREAK_SKILL = 276;
    public const int SKILL_FUNC_TYPE_ADD_CURSE = 277;
    public const int SKILL_FUNC_TYPE_ADD_DEADLY_CURSE = 278;
    public const int SKILL_FUNC_TYPE_BARRIER_IGNORE_BREAK_MYSELF = 279;
    /// <summary>
    /// ARMOUR_IGNORE variants from 280 to 291. The plain and _SKILL forms alternate, and MYSELF,
    /// BREAK and BREAK_MYSELF follow in that order, ending in the two combined GD_ARM_SKL entries
    /// at 290 and 291.
    /// </summary>
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE = 280;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_SKILL = 281;
    public const int SKILL_FUNC_TYPE_DECOY_DEATH_EXEC = 282;
    public const int SKILL_FUNC_TYPE_DECOY_COUNTER = 283;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_MYSELF = 284;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_SKILL_MYSELF = 285;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_BREAK = 286;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_SKILL_BREAK = 287;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_BREAK_MYSELF = 288;
    public const int SKILL_FUNC_TYPE_ARMOUR_IGNORE_SKILL_BREAK_MYSELF = 289;
    public const int SKILL_FUNC_TYPE_GD_ARM_SKL_IGNORE_MYSELF = 290;
    public const int SKILL_FUNC_TYPE_GD_ARM_SKL_IGNORE_BREAK_MYSELF = 291;
    /// <summary>
    /// Skill growth curves A to F, with codes 0 to 5 following the letters' alphabetical order.
    /// </summary>
    public const int SKILL_GROWTH_TYPE_A = 0;
    public const int SKILL_GROWTH_TYPE_B = 1;
    public const int SKILL_GROWTH_TYPE_C = 2;
    public const int SKILL_GROWTH_TYPE_D = 3;
    public const int SKILL_GROWTH_TYPE_E = 4;
    public const int SKILL_GROWTH_TYPE_F = 5;
    /// <summary>
    /// Choice of next target: MAIN 0, SUB 1, NONE 2. COMMAND_NEXT_TARGET_RESELECT_* puts NONE at 1,
    /// so the NONE code differs between the two lists.
    /// </summary>
    public const int SKILL_NEXT_TARGET_SELECT_MAIN = 0;
    public const int SKILL_NEXT_TARGET_SELECT_SUB = 1;
    public const int SKILL_NEXT_TARGET_SELECT_NONE = 2;
    /// <summary>
    /// Size a monster must have for a skill to fire: ALL 0, S 1, L 2. This is the reverse of the S
    /// and L codes in SKILL_TARGET_SIZE_*.
    /// </summary>
    public const int SKILL_INVOKE_REQUIRED_SIZE_ALL = 0;
    public const int SKILL_INVOKE_REQUIRED_SIZE_S = 1;
    public const int SKILL_INVOKE_REQUIRED_SIZE_L = 2;
    /// <summary>
    /// Race a monster must have for a skill to fire. The values are identical to
    /// SKILL_TARGET_RACE_*, with 0 for any race.
    /// </summary>
    public const int SKILL_INVOKE_REQUIRED_RACE_ALL = 0;
    public const int SKILL_INVOKE_REQUIRED_RACE_INSECT = 1;
    public const int SKILL_INVOKE_REQUIRED_RACE_BEAST = 2;
    public const int SKILL_INVOKE_REQUIRED_RACE_DEMIHUMAN = 3;
    public const int SKILL_INVOKE_REQUIRED_RACE_UNDEAD = 4;
    public const int SKILL_INVOKE_REQUIRED_RACE_SPIRIT = 5;
    public const int SKILL_INVOKE_REQUIRED_RACE_CRYPTID = 6;
    public const int SKILL_INVOKE_REQUIRED_RACE_GIANT = 7;
    public const int SKILL_INVOKE_REQUIRED_RACE_DEVIL = 8;
    public const int SKILL_INVOKE_REQUIRED_RACE_DRAGON = 9;
    public const int SKILL_INVOKE_REQUIRED_RACE_GOBLIN = 10;
    public const int SKILL_INVOKE_REQUIRED_RACE_WOLF = 11;
    public const int SKILL_INVOKE_REQUIRED_RACE_ANT = 12;
    public const int SKILL_INVOKE_REQUIRED_RACE_CENTAURUS = 13;
    public const int SKILL_INVOKE_REQUIRED_RACE_BEE = 14;
    public const int SKILL_INVOKE_REQUIRED_RACE_SADAKO = 15;
    public const int SKILL_INVOKE_REQUIRED_RACE_DWARF = 16;
    public const int SKILL_INVOKE_REQUIRED_RACE_WEREWOLF = 17;
    public const int SKILL_INVOKE_REQUIRED_RACE_CRAWLER = 18;
    public const int SKILL_INVOKE_REQUIRED_RACE_UNKNOWN = 19;
    public const int SKILL_INVOKE_REQUIRED_RACE_LIZARDMAN = 20;
    public const int SKILL_INVOKE_REQUIRED_RACE_SAHUAGIN = 21;
    /// <summary>
    /// Command types, with the same values as SKILL_TYPE_*.
    /// </summary>
    public const int COMMAND_TYPE_ACTIVE = 0;
    public const int COMMAND_TYPE_START_UP = 1;
    /// <summary>
    /// Command target types 0 to 5. There is no SELF entry, so FRIENDLY is 2 here while
    /// SKILL_TARGET_TYPE_FRIENDLY is 3.
    /// </summary>
    public const int COMMAND_TARGET_TYPE_ENEMY = 0;
    public const int COMMAND_TARGET_TYPE_ENEMY_ALL = 1;
    public const int COMMAND_TARGET_TYPE_FRIENDLY = 2;
    public const int COMMAND_TARGET_TYPE_FRIENDLY_ALL = 3;
    public const int COMMAND_TARGET_TYPE_ENE_FRI = 4;
    public const int COMMAND_TARGET_TYPE_ENE_FRI_ALL = 5;
    /// <summary>
    /// Condition on whether something exists: 0 off, 1 must exist, 2 must not exist.
    /// </summary>
    public const int COMMAND_REQUIRE_TYPE_OFF = 0;
    public const int COMMAND_REQUIRE_TYPE_EXIST = 1;
    public const int COMMAND_REQUIRE_TYPE_NOT_EXIST = 2;
    /// <summary>
    /// Command target races. Codes 0 to 13 match SKILL_TARGET_RACE_* by name and value. From 14
    /// they diverge: grouped races are 14 to 20, BEE is 21 (14 for skills), SAHUAGIN is 45 (21 for
    /// skills), and the NOT_ exclusions are 30 to 44. Only the values 0 to 13 can be copied
    /// directly into a skill race field.
    /// </summary>
    public const int COMMAND_TARGET_RACE_ALL = 0;
    public const int COMMAND_TARGET_RACE_INSECT = 1;
    public const int COMMAND_TARGET_RACE_BEAST = 2;
    public const int COMMAND_TARGET_RACE_DEMIHUMAN = 3;
    public const int COMMAND_TARGET_RACE_UNDEAD = 4;
    public const int COMMAND_TARGET_RACE_SPIRIT = 5;
    public const int COMMAND_TARGET_RACE_CRYPTID = 6;
    public const int COMMAND_TARGET_RACE_GIANT = 7;
    public const int COMMAND_TARGET_RACE_DEVIL = 8;
    public const int COMMAND_TARGET_RACE_DRAGON = 9;
    public const int COMMAND_TARGET_RACE_GOBLIN = 10;
    public const int COMMAND_TARGET_RACE_WOLF = 11;
    public const int COMMAND_TARGET_RACE_ANT = 12;
    public const int COMMAND_TARGET_RACE_CENTAURUS = 13;
    public const int COMMAND_TARGET_RACE_UPPER = 14;
    public const int COMMAND_TARGET_RACE_LOWER = 15;
    public const int COMMAND_TARGET_RACE_LOWER_AND_INSECT = 16;
    public const int COMMAND_TARGET_RACE_BEAST_CRYPTID = 17;
    public const int COMMAND_TARGET_RACE_DEMIHUMAN_GIANT = 18;
    public const int COMMAND_TARGET_RACE_UNDEAD_DEVIL = 19;
    public const int COMMAND_TARGET_RACE_SPIRIT_DRAGON = 20;
    public const int COMMAND_TARGET_RACE_BEE = 21;
    public const int COMMAND_TARGET_RACE_ARENA = 22;
    public const int COMMAND_TARGET_RACE_SADAKO = 23;
    public const int COMMAND_TARGET_RACE_DWARF = 24;
    public const int COMMAND_TARGET_RACE_WEREWOLF = 25;
    public const int COMMAND_TARGET_RACE_CRAWLER = 26;
    public const int COMMAND_TARGET_RACE_UNKNOWN = 27;
    public const int COMMAND_TARGET_RACE_LIZARDMAN = 28;
    public const int COMMAND_TARGET_RACE_ANGEL = 29;
    public const int COMMAND_TARGET_RACE_NOT_BEAST_CRYPTID = 30;
    public const int COMMAND_TARGET_RACE_NOT_DEMIHUMAN_GIANT = 31;
    public const int COMMAND_TARGET_RACE_NOT_UNDEAD_DEVIL = 32;
    public const int COMMAND_TARGET_RACE_NOT_SPIRIT_DRAGON = 33;
    public const int COMMAND_TARGET_RACE_NOT_INSECT = 34;
    public const int COMMAND_TARGET_RACE_NOT_BEAST = 35;
    public const int COMMAND_TARGET_RACE_NOT_DEMIHUMAN = 36;
    public const int COMMAND_TARGET_RACE_NOT_UNDEAD = 37;
    public const int COMMAND_TARGET_RACE_NOT_SPIRIT = 38;
    public const int COMMAND_TARGET_RACE_NOT_CRYPTID = 39;
    public const int COMMAND_TARGET_RACE_NOT_GIANT = 40;
    public const int COMMAND_TARGET_RACE_NOT_DEVIL = 41;
    public const int COMMAND_TARGET_RACE_NOT_DRAGON = 42;
    public const int COMMAND_TARGET_RACE_NOT_UNKNOWN = 43;
    public const int COMMAND_TARGET_RACE_NOT_ANGEL = 44;
    public const int COMMAND_TARGET_RACE_SAHUAGIN = 45;
    /// <summary>
    /// Command target ranges, identical in value to SKILL_TARGET_RANGE_*. The single cells 6 to 11
    /// are the DECK_POSITION_* values plus 6.
    /// </summary>
    public const int COMMAND_TARGET_RANGE_ALL = 0;
    public const int COMMAND_TARGET_RANGE_FRONT_ALL = 1;
    public const int COMMAND_TARGET_RANGE_BACK_ALL = 2;
    public const int COMMAND_TARGET_RANGE_LEFT_ALL = 3;
    public const int COMMAND_TARGET_RANGE_CENTER_ALL = 4;
    public const int COMMAND_TARGET_RANGE_RIGHT_ALL = 5;
    public const int COMMAND_TARGET_RANGE_FRONT_LEFT = 6;
    public const int COMMAND_TARGET_RANGE_FRONT_CENTER = 7;
    public const int COMMAND_TARGET_RANGE_FRONT_RIGHT = 8;
    public const int COMMAND_TARGET_RANGE_BACK_LEFT = 9;
    public const int COMMAND_TARGET_RANGE_BACK_CENTER = 10;
    public const int COMMAND_TARGET_RANGE_BACK_RIGHT = 11;
    /// <summary>
    /// Command target size filter, with the same values as SKILL_TARGET_SIZE_* (L 1, S 2).
    /// </summary>
    public const int COMMAND_TARGET_SIZE_ALL = 0;
    public const int COMMAND_TARGET_SIZE_L = 1;
    public const int COMMAND_TARGET_SIZE_S = 2;
    /// <summary>
    /// Command target priority, the same table as SKILL_TARGET_PRIORITY_*: odd HIGH and even LOW
    /// codes from 1 to 10.
    /// </summary>
    public const int COMMAND_TARGET_PRIORITY_RANDOM = 0;
    public const int COMMAND_TARGET_PRIORITY_HP_HIGH = 1;
    public const int COMMAND_TARGET_PRIORITY_HP_LOW = 2;
    public const int COMMAND_TARGET_PRIORITY_ATK_HIGH = 3;
    public const int COMMAND_TARGET_PRIORITY_ATK_LOW = 4;
    public const int COMMAND_TARGET_PRIORITY_DEF_HIGH = 5;
    public const int COMMAND_TARGET_PRIORITY_DEF_LOW = 6;
    public const int COMMAND_TARGET_PRIORITY_INT_HIGH = 7;
    public const int COMMAND_TARGET_PRIORITY_INT_LOW = 8;
    public const int COMMAND_TARGET_PRIORITY_AGI_HIGH = 9;
    public const int COMMAND_TARGET_PRIORITY_AGI_LOW = 10;
    public const int COMMAND_TARGET_PRIORITY_FRONT = 11;
    public const int COMMAND_TARGET_PRIORITY_BACK = 12;
    /// <summary>
    /// How a command is checked before it opens: 0 normal, 1 monster-based.
    /// </summary>
    public const int COMMAND_OPEN_CHECK_NORMAL = 0;
    public const int COMMAND_OPEN_CHECK_MONSTER = 1;
    /// <summary>
    /// Command effect codes, contiguous from 0 to 276 with one code per line. New codes must be
    /// appended after 276 so that existing values keep their meaning.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_NONE = 0;
    /// <summary>
    /// The UP_PHY codes 1 to 24 and the DOWN_PHY codes 25 to 48 list the same 24 targets in the
    /// same order, so each DOWN code is its UP code plus 24. For example,
    /// SKILL_ACTIVE_APPEAR_UP_PHY (7) pairs with SKILL_ACTIVE_APPEAR_DOWN_PHY (31).
    /// </summary>
    public const int COMMAND_FUNC_TYPE_ATK_UP_PHY = 1;
    public const int COMMAND_FUNC_TYPE_DEF_UP_PHY = 2;
    public const int COMMAND_FUNC_TYPE_AGI_UP_PHY = 3;
    public const int COMMAND_FUNC_TYPE_INT_UP_PHY = 4;
    public const int COMMAND_FUNC_TYPE_SIEGE_UP_PHY = 5;
    public const int COMMAND_FUNC_TYPE_RANGE_UP_PHY = 6;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_UP_PHY = 7;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_UP_PHY = 8;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_UP_PHY = 9;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_APPEAR_UP_PHY = 10;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_A_UP_PHY = 11;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_B_UP_PHY = 12;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_APPEAR_UP_PHY = 13;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_A_UP_PHY = 14;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_B_UP_PHY = 15;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_APPEAR_UP_PHY = 16;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_A_UP_PHY = 17;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_B_UP_PHY = 18;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_APPEAR_UP_PHY = 19;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_A_UP_PHY = 20;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_B_UP_PHY = 21;
    public const int COMMAND_FUNC_TYPE_SKILL_DAMAGE_UP_PHY = 22;
    public const int COMMAND_FUNC_TYPE_SKILL_WAIT_TURN_UP_PHY = 23;
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_UP_PHY = 24;
    public const int COMMAND_FUNC_TYPE_ATK_DOWN_PHY = 25;
    public const int COMMAND_FUNC_TYPE_DEF_DOWN_PHY = 26;
    public const int COMMAND_FUNC_TYPE_AGI_DOWN_PHY = 27;
    public const int COMMAND_FUNC_TYPE_INT_DOWN_PHY = 28;
    public const int COMMAND_FUNC_TYPE_SIEGE_DOWN_PHY = 29;
    public const int COMMAND_FUNC_TYPE_RANGE_DOWN_PHY = 30;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_DOWN_PHY = 31;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_DOWN_PHY = 32;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_DOWN_PHY = 33;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_APPEAR_DOWN_PHY = 34;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_A_DOWN_PHY = 35;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_B_DOWN_PHY = 36;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_APPEAR_DOWN_PHY = 37;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_A_DOWN_PHY = 38;
    public const int COMMAND_FUNC_TYPE_SKILL_SHIFT_B_DOWN_PHY = 39;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_APPEAR_DOWN_PHY = 40;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_A_DOWN_PHY = 41;
    public const int COMMAND_FUNC_TYPE_SKILL_PIERCE_B_DOWN_PHY = 42;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_APPEAR_DOWN_PHY = 43;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_A_DOWN_PHY = 44;
    public const int COMMAND_FUNC_TYPE_SKILL_CLEAVE_B_DOWN_PHY = 45;
    public const int COMMAND_FUNC_TYPE_SKILL_DAMAGE_DOWN_PHY = 46;
    public const int COMMAND_FUNC_TYPE_SKILL_WAIT_TURN_DOWN_PHY = 47;
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_DOWN_PHY = 48;
    /// <summary>
    /// For the ACTIVE and STARTUP skill categories there is a triple ALL_FIRES, PROHIBITED,
    /// INVALID, at 49 to 51 and 52 to 54. The ability category's PROHIBITED code is appended far
    /// later, at 276.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_ALL_FIRES = 49;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_PROHIBITED = 50;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_INVALID = 51;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_ALL_FIRES = 52;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_PROHIBITED = 53;
    public const int COMMAND_FUNC_TYPE_SKILL_STARTUP_INVALID = 54;
    /// <summary>
    /// Codes 55 to 88 equal SKILL_FUNC_TYPE_* plus 40 for the same name, from OPENING_AGI_UP_PHY
    /// (15 to 55) to HP_HEAL_PHY_NOW (48 to 88). STAN breaks the pattern, at 89 here against 51 for
    /// skills.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_OPENING_AGI_UP_PHY = 55;
    public const int COMMAND_FUNC_TYPE_GUARD = 56;
    public const int COMMAND_FUNC_TYPE_BARRIER = 57;
    public const int COMMAND_FUNC_TYPE_GUARD_IGNORE = 58;
    public const int COMMAND_FUNC_TYPE_COUNTER_PIERCE = 59;
    public const int COMMAND_FUNC_TYPE_COUNTER_CLEAVE = 60;
    public const int COMMAND_FUNC_TYPE_NATURAL_PIERCE = 61;
    public const int COMMAND_FUNC_TYPE_NATURAL_CLEAVE = 62;
    public const int COMMAND_FUNC_TYPE_NATURAL_BOMB_ALL = 63;
    public const int COMMAND_FUNC_TYPE_NATURAL_BOMB_CROSS = 64;
    public const int COMMAND_FUNC_TYPE_NATURAL_RANGE_ALL = 65;
    public const int COMMAND_FUNC_TYPE_NATURAL_ATTACK_TWICE = 66;
    public const int COMMAND_FUNC_TYPE_NATURAL_BACK_ATTACK = 67;
    public const int COMMAND_FUNC_TYPE_ATK_UP_BREAK = 68;
    public const int COMMAND_FUNC_TYPE_DEF_UP_BREAK = 69;
    public const int COMMAND_FUNC_TYPE_AGI_UP_BREAK = 70;
    public const int COMMAND_FUNC_TYPE_INT_UP_BREAK = 71;
    public const int COMMAND_FUNC_TYPE_SIEGE_UP_BREAK = 72;
    public const int COMMAND_FUNC_TYPE_RANGE_UP_BREAK = 73;
    public const int COMMAND_FUNC_TYPE_ATK_DOWN_BREAK = 74;
    public const int COMMAND_FUNC_TYPE_DEF_DOWN_BREAK = 75;
    public const int COMMAND_FUNC_TYPE_AGI_DOWN_BREAK = 76;
    public const int COMMAND_FUNC_TYPE_INT_DOWN_BREAK = 77;
    public const int COMMAND_FUNC_TYPE_SIEGE_DOWN_BREAK = 78;
    public const int COMMAND_FUNC_TYPE_RANGE_DOWN_BREAK = 79;
    public const int COMMAND_FUNC_TYPE_GUARD_BREAK = 80;
    public const int COMMAND_FUNC_TYPE_BARRIER_BREAK = 81;
    public const int COMMAND_FUNC_TYPE_COUNTER_BREAK = 82;
    public const int COMMAND_FUNC_TYPE_STAN_BREAK = 83;
    public const int COMMAND_FUNC_TYPE_SKILL_BREAK = 84;
    public const int COMMAND_FUNC_TYPE_NATURAL_BREAK = 85;
    public const int COMMAND_FUNC_TYPE_DAMAGE_ATTACK = 86;
    public const int COMMAND_FUNC_TYPE_HP_HEAL_PHY = 87;
    public const int COMMAND_FUNC_TYPE_HP_HEAL_PHY_NOW = 88;
    public const int COMMAND_FUNC_TYPE_STAN = 89;
    /// <summary>
    /// PF for stats and skill categories. The stat entries 90 to 95 follow ATK to RANGE. Codes 96
    /// to 113 repeat the skill-category targets of UP codes 7 to 24 at an offset of 89, so
    /// SKILL_EFFECT_TURN_UP_PHY (24) pairs with PF_SKILL_EFFECT_TURN_UP_DOWN_PHY (113).
    /// </summary>
    public const int COMMAND_FUNC_TYPE_PF_ATK_UP_DOWN_PHY = 90;
    public const int COMMAND_FUNC_TYPE_PF_DEF_UP_DOWN_PHY = 91;
    public const int COMMAND_FUNC_TYPE_PF_AGI_UP_DOWN_PHY = 92;
    public const int COMMAND_FUNC_TYPE_PF_INT_UP_DOWN_PHY = 93;
    public const int COMMAND_FUNC_TYPE_PF_SIEGE_UP_DOWN_PHY = 94;
    public const int COMMAND_FUNC_TYPE_PF_RANGE_UP_DOWN_PHY = 95;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ACTIVE_APPEAR_UP_DOWN_PHY = 96;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ACTIVE_A_UP_DOWN_PHY = 97;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ACTIVE_B_UP_DOWN_PHY = 98;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_STARTUP_APPEAR_UP_DOWN_PHY = 99;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_STARTUP_A_UP_DOWN_PHY = 100;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_STARTUP_B_UP_DOWN_PHY = 101;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_SHIFT_APPEAR_UP_DOWN_PHY = 102;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_SHIFT_A_UP_DOWN_PHY = 103;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_SHIFT_B_UP_DOWN_PHY = 104;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_PIERCE_APPEAR_UP_DOWN_PHY = 105;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_PIERCE_A_UP_DOWN_PHY = 106;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_PIERCE_B_UP_DOWN_PHY = 107;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_CLEAVE_APPEAR_UP_DOWN_PHY = 108;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_CLEAVE_A_UP_DOWN_PHY = 109;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_CLEAVE_B_UP_DOWN_PHY = 110;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_DAMAGE_UP_DOWN_PHY = 111;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_WAIT_TURN_UP_DOWN_PHY = 112;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_EFFECT_TURN_UP_DOWN_PHY = 113;
    /// <summary>
    /// Non-combat adjustments 114 to 119: cost, layout, experience, protection period, march speed
    /// and analysis.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_COST_UP = 114;
    public const int COMMAND_FUNC_TYPE_LAYOUT_ADD = 115;
    public const int COMMAND_FUNC_TYPE_EXP_UP_DOWN = 116;
    public const int COMMAND_FUNC_TYPE_PROTECTED_PERIOD_UP_DOWN = 117;
    public const int COMMAND_FUNC_TYPE_MARCH_SPEED_UP_DOWN = 118;
    public const int COMMAND_FUNC_TYPE_ANALYSIS = 119;
    public const int COMMAND_FUNC_TYPE_BARRIER_IGNORE = 120;
    /// <summary>
    /// Ability-category modifiers: UP is 121 to 123 and DOWN is 124 to 126, so each DOWN code is
    /// its UP code plus 3.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_APPEAR_UP_PHY = 121;
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_A_UP_PHY = 122;
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_B_UP_PHY = 123;
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_APPEAR_DOWN_PHY = 124;
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_A_DOWN_PHY = 125;
    public const int COMMAND_FUNC_TYPE_SKILL_ABILITY_B_DOWN_PHY = 126;
    /// <summary>
    /// Effect-turn changes split by category. The AB and ST suffixes mark the ability and start-up
    /// forms, and UP (127 and 128) comes before DOWN (129 and 130).
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_UP_PHY_AB = 127;
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_UP_PHY_ST = 128;
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_DOWN_PHY_AB = 129;
    public const int COMMAND_FUNC_TYPE_SKILL_EFFECT_TURN_DOWN_PHY_ST = 130;
    /// <summary>
    /// Seal and upper-buff-invalid commands, in the same order as SKILL_FUNC_TYPE_SKILL_SEALD_* and
    /// SKILL_FUNC_TYPE_UPPER_BUFF_INVALID_*. The offsets are 38 for the seals (93 to 131) and for
    /// the upper buffs (97 to 135).
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ACTIVE = 131;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ABILITY = 132;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_START_UP = 133;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_PASSIVE = 134;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_BASIC = 135;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_ATK = 136;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_DEF = 137;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_AGI = 138;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_INT = 139;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_RANGE = 140;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER = 141;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_GUARD = 142;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_COUNTER = 143;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_CHASE = 144;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_COUNTER = 145;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_GUARD = 146;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_BARRIER = 147;
    public const int COMMAND_FUNC_TYPE_NO_DAMEGE = 148;
    public const int COMMAND_FUNC_TYPE_HIDE = 149;
    public const int COMMAND_FUNC_TYPE_HP_ADD = 150;
    public const int COMMAND_FUNC_TYPE_HP_ADD_NOW = 151;
    public const int COMMAND_FUNC_TYPE_ADD_BARRIER_IGNORE = 152;
    public const int COMMAND_FUNC_TYPE_ADD_GUARD_IGNORE = 153;
    public const int COMMAND_FUNC_TYPE_MAP_WEAPON_NO_DAMEGE = 154;
    public const int COMMAND_FUNC_TYPE_HIDE_START_UP = 155;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID = 156;
    /// <summary>
    /// COMMAND_PLUS forms of upper-buff-invalid, 157 to 163. Here BASIC comes last (163) instead of
    /// first, so the offset from the base list is not constant.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_ATK_COMMAND_PLUS = 157;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_DEF_COMMAND_PLUS = 158;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_AGI_COMMAND_PLUS = 159;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_INT_COMMAND_PLUS = 160;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_RANGE_COMMAND_PLUS = 161;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER_COMMAND_PLUS = 162;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_BASIC_COMMAND_PLUS = 163;
    public const int COMMAND_FUNC_TYPE_REMOVE_LOWER_CAP = 164;
    public const int COMMAND_FUNC_TYPE_SKILL_RANGE_UP_DOWN = 165;
    public const int COMMAND_FUNC_TYPE_BUFF_REVERSE = 166;
    public const int COMMAND_FUNC_TYPE_HEAL_INVALID = 167;
    /// <summary>
    /// REFLECTION command codes 168 to 191. Unlike the skill list, there is no
    /// UPPER_BUFF_INVALID_BASIC reflection, so UPPER_BUFF_INVALID_ATK_REFLECTION starts at 175.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_STAN_REFLECTION = 168;
    public const int COMMAND_FUNC_TYPE_POISON_REFLECTION = 169;
    public const int COMMAND_FUNC_TYPE_DEADLY_POISON_REFLECTION = 170;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ACTIVE_REFLECTION = 171;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ABILITY_REFLECTION = 172;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_START_UP_REFLECTION = 173;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_PASSIVE_REFLECTION = 174;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_ATK_REFLECTION = 175;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_DEF_REFLECTION = 176;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_AGI_REFLECTION = 177;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_INT_REFLECTION = 178;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_RANGE_REFLECTION = 179;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_BARRIER_REFLECTION = 180;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_GUARD_REFLECTION = 181;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_COUNTER_REFLECTION = 182;
    public const int COMMAND_FUNC_TYPE_UPPER_BUFF_INVALID_CHASE_REFLECTION = 183;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_COUNTER_REFLECTION = 184;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_GUARD_REFLECTION = 185;
    public const int COMMAND_FUNC_TYPE_UNAVAILABLE_BARRIER_REFLECTION = 186;
    public const int COMMAND_FUNC_TYPE_HEAL_INVALID_REFLECTION = 187;
    public const int COMMAND_FUNC_TYPE_SLOW_REFLECTION = 188;
    public const int COMMAND_FUNC_TYPE_BLIND_REFLECTION = 189;
    public const int COMMAND_FUNC_TYPE_REDUCTION_REFLECTION = 190;
    public const int COMMAND_FUNC_TYPE_CHARM_REFLECTION = 191;
    public const int COMMAND_FUNC_TYPE_BUFF_COUNTER = 192;
    /// <summary>
    /// Seal INVALID commands (193 to 196) in ACTIVE, ABILITY, START_UP, PASSIVE order. Their
    /// COMMAND_PLUS forms (199 to 202) are each the base code plus 6.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ACTIVE_INVALID = 193;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ABILITY_INVALID = 194;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_START_UP_INVALID = 195;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_PASSIVE_INVALID = 196;
    public const int COMMAND_FUNC_TYPE_HEAD_COUNT_UP = 197;
    public const int COMMAND_FUNC_TYPE_STAMINA_UP = 198;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ACTIVE_INVALID_COMMAND_PLUS = 199;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_ABILITY_INVALID_COMMAND_PLUS = 200;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_START_UP_INVALID_COMMAND_PLUS = 201;
    public const int COMMAND_FUNC_TYPE_SKILL_SEALD_PASSIVE_INVALID_COMMAND_PLUS = 202;
    public const int COMMAND_FUNC_TYPE_NOMAL_ATTACK_BAN = 203;
    /// <summary>
    /// DOWN_BUFF_INVALID for ATK, DEF, AGI, INT, RANGE (204 to 208), with COMMAND_PLUS forms at +5
    /// (209 to 213). The skill-side list orders these INT before AGI, so stat positions are not
    /// shared between the two lists.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_ATK = 204;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_DEF = 205;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_AGI = 206;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_INT = 207;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_RANGE = 208;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_ATK_COMMAND_PLUS = 209;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_DEF_COMMAND_PLUS = 210;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_AGI_COMMAND_PLUS = 211;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_INT_COMMAND_PLUS = 212;
    public const int COMMAND_FUNC_TYPE_DOWN_BUFF_INVALID_RANGE_COMMAND_PLUS = 213;
    /// <summary>
    /// Field effect commands, 214 + 2 × (FIELD_EFFECT_TRIGGER_TYPE_* - 2), plus 1 for NO_CANCEL.
    /// For NOMAL_ATTACK (4) with cancel, that is 214 + 4 = 218.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_MOVE_CANCEL = 214;
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_MOVE_NO_CANCEL = 215;
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_SKILL_CANCEL = 216;
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_SKILL_NO_CANCEL = 217;
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_NOMAL_ATTACK_CANCEL = 218;
    public const int COMMAND_FUNC_TYPE_FIELD_EFFECT_MONSTER_NOMAL_ATTACK_NO_CANCEL = 219;
    public const int COMMAND_FUNC_TYPE_SLOW = 220;
    public const int COMMAND_FUNC_TYPE_HEAL_ASSIST = 221;
    public const int COMMAND_FUNC_TYPE_AVOID = 222;
    /// <summary>
    /// INVALID codes in blocks of six per category (ACTIVE, then ABLITY, then START_UP). Each block
    /// lists DOWN for APPEAR, A and B, then UP for the same three. The _SKL forms 241 to 258 use
    /// the same layout at +18: START_UP_B_UP_INVALID (240) pairs with 258. ABLITY is spelled as it
    /// stands.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_DOWN_INVALID = 223;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_DOWN_INVALID = 224;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_DOWN_INVALID = 225;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_UP_INVALID = 226;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_UP_INVALID = 227;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_UP_INVALID = 228;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_APPEAR_DOWN_INVALID = 229;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_A_DOWN_INVALID = 230;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_B_DOWN_INVALID = 231;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_APPEAR_UP_INVALID = 232;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_A_UP_INVALID = 233;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_B_UP_INVALID = 234;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_APPEAR_DOWN_INVALID = 235;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_A_DOWN_INVALID = 236;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_B_DOWN_INVALID = 237;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_APPEAR_UP_INVALID = 238;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_A_UP_INVALID = 239;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_B_UP_INVALID = 240;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_DOWN_INVALID_SKL = 241;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_DOWN_INVALID_SKL = 242;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_DOWN_INVALID_SKL = 243;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_APPEAR_UP_INVALID_SKL = 244;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_A_UP_INVALID_SKL = 245;
    public const int COMMAND_FUNC_TYPE_SKILL_ACTIVE_B_UP_INVALID_SKL = 246;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_APPEAR_DOWN_INVALID_SKL = 247;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_A_DOWN_INVALID_SKL = 248;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_B_DOWN_INVALID_SKL = 249;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_APPEAR_UP_INVALID_SKL = 250;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_A_UP_INVALID_SKL = 251;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_B_UP_INVALID_SKL = 252;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_APPEAR_DOWN_INVALID_SKL = 253;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_A_DOWN_INVALID_SKL = 254;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_B_DOWN_INVALID_SKL = 255;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_APPEAR_UP_INVALID_SKL = 256;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_A_UP_INVALID_SKL = 257;
    public const int COMMAND_FUNC_TYPE_SKILL_START_UP_B_UP_INVALID_SKL = 258;
    /// <summary>
    /// PF for the ability category (259 to 261), appended apart from the other PF entries 96 to
    /// 113.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ABILITY_APPEAR_UP_DOWN_PHY = 259;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ABILITY_A_UP_DOWN_PHY = 260;
    public const int COMMAND_FUNC_TYPE_PF_SKILL_ABILITY_B_UP_DOWN_PHY = 261;
    /// <summary>
    /// Late additions from 262 to 276: duration buff, poison and curse breaks and reflections,
    /// parameter-down reflections in ATK, DEF, AGI, INT order, reversals, and ability prohibition.
    /// DEADRY is spelled as it stands.
    /// </summary>
    public const int COMMAND_FUNC_TYPE_DURATION_BUFF = 262;
    public const int COMMAND_FUNC_TYPE_POISON_BREAK = 263;
    public const int COMMAND_FUNC_TYPE_DEADRY_POISON_BREAK = 264;
    public const int COMMAND_FUNC_TYPE_CURSE_BREAK = 265;
    public const int COMMAND_FUNC_TYPE_DEADLY_CURSE_BREAK = 266;
    public const int COMMAND_FUNC_TYPE_CURSE_REFLECTION = 267;
    public const int COMMAND_FUNC_TYPE_DEADRY_CURSE_REFLECTION = 268;
    public const int COMMAND_FUNC_TYPE_PARAM_DOWN_REFLECTION_ATK = 269;
    public const int COMMAND_FUNC_TYPE_PARAM_DOWN_REFLECTION_DEF = 270;
    public const int COMMAND_FUNC_TYPE_PARAM_DOWN_REFLECTION_AGI = 271;
    public const int COMMAND_FUNC_TYPE_PARAM_DOWN_REFLECTION_INT = 272;
    public const int COMMAND_FUNC_TYPE_REVERSAL_HEAL = 273;
    public const int COMMAND_FUNC_TYPE_REVERSAL_POISON = 274;
    public const int COMMAND_FUNC_TYPE_REVERSAL_CURSE = 275;
    public const int COMMAND_FUNC_TYPE_SKILL_ABLITY_PROHIBITED = 276;
    /// <summary>
    /// Target reselection for commands: MAIN 0, NONE 1.
    /// </summary>
    public const int COMMAND_NEXT_TARGET_RESELECT_MAIN = 0;
    public const int COMMAND_NEXT_TARGET_RESELECT_NONE = 1;
    /// <summary>
    /// Officer effects. Codes 12 to 47 cover the nine base races times four stats, with code = 12 +
    /// 4 × race + stat. Here race is INSECT 0 to DRAGON 8, as in PRESENT_FILTER_KEY_*, and stat is
    /// the PARAM_* order ATTACK 0, DEFENSE 1, INTELLI 2, AGILITY 3. For UNDEAD (3) DEFENSE (1): 12
    /// + 12 + 1 = 25. The ALL entries 48 to 51 follow the same formula with race index 9.
    /// </summary>
    public const int OFFICER_EFFECT_TYPE_NONE = 0;
    public const int OFFICER_EFFECT_TYPE_RESOURCES_WOOD = 1;
    public const int OFFICER_EFFECT_TYPE_RESOURCES_STONE = 2;
    public const int OFFICER_EFFECT_TYPE_RESOURCES_IRON = 3;
    public const int OFFICER_EFFECT_TYPE_RESOURCES_CAPACITY = 4;
    public const int OFFICER_EFFECT_TYPE_REIGN = 5;
    public const int OFFICER_EFFECT_TYPE_BESIEGED_TIME = 6;
    public const int OFFICER_EFFECT_TYPE_MONSTER_RESUSCITATION = 7;
    public const int OFFICER_EFFECT_TYPE_ACTION_EXP = 8;
    public const int OFFICER_EFFECT_TYPE_COST = 9;
    public const int OFFICER_EFFECT_TYPE_BASE_HP = 10;
    public const int OFFICER_EFFECT_TYPE_STAMINA = 11;
    public const int OFFICER_EFFECT_TYPE_INSECT_ATTACK = 12;
    public const int OFFICER_EFFECT_TYPE_INSECT_DEFENSE = 13;
    public const int OFFICER_EFFECT_TYPE_INSECT_INTELLI = 14;
    public const int OFFICER_EFFECT_TYPE_INSECT_AGILITY = 15;
    public const int OFFICER_EFFECT_TYPE_BEAST_ATTACK = 16;
    public const int OFFICER_EFFECT_TYPE_BEAST_DEFENSE = 17;
    public const int OFFICER_EFFECT_TYPE_BEAST_INTELLI = 18;
    public const int OFFICER_EFFECT_TYPE_BEAST_AGILITY = 19;
    public const int OFFICER_EFFECT_TYPE_DEMIHUMAN_ATTACK = 20;
    public const int OFFICER_EFFECT_TYPE_DEMIHUMAN_DEFENSE = 21;
    public const int OFFICER_EFFECT_TYPE_DEMIHUMAN_INTELLI = 22;
    public const int OFFICER_EFFECT_TYPE_DEMIHUMAN_AGILITY = 23;
    public const int OFFICER_EFFECT_TYPE_UNDEAD_ATTACK = 24;
    public const int OFFICER_EFFECT_TYPE_UNDEAD_DEFENSE = 25;
    public const int OFFICER_EFFECT_TYPE_UNDEAD_INTELLI = 26;
    public const int OFFICER_EFFECT_TYPE_UNDEAD_AGILITY = 27;
    public const int OFFICER_EFFECT_TYPE_SPIRIT_ATTACK = 28;
    public const int OFFICER_EFFECT_TYPE_SPIRIT_DEFENSE = 29;
    public const int OFFICER_EFFECT_TYPE_SPIRIT_INTELLI = 30;
    public const int OFFICER_EFFECT_TYPE_SPIRIT_AGILITY = 31;
    public const int OFFICER_EFFECT_TYPE_CRYPTID_ATTACK = 32;
    public const int OFFICER_EFFECT_TYPE_CRYPTID_DEFENSE = 33;
    public const int OFFICER_EFFECT_TYPE_CRYPTID_INTELLI = 34;
    public const int OFFICER_EFFECT_TYPE_CRYPTID_AGILITY = 35;
    public const int OFFICER_EFFECT_TYPE_GIANT_ATTACK = 36;
    public const int OFFICER_EFFECT_TYPE_GIANT_DEFENSE = 37;
    public const int OFFICER_EFFECT_TYPE_GIANT_INTELLI = 38;
    public const int OFFICER_EFFECT_TYPE_GIANT_AGILITY = 39;
    public const int OFFICER_EFFECT_TYPE_DEVIL_ATTACK = 40;
    public const int OFFICER_EFFECT_TYPE_DEVIL_DEFENSE = 41;
    public const int OFFICER_EFFECT_TYPE_DEVIL_INTELLI = 42;
    public const int OFFICER_EFFECT_TYPE_DEVIL_AGILITY = 43;
    public const int OFFICER_EFFECT_TYPE_DRAGON_ATTACK = 44;
    public const int OFFICER_EFFECT_TYPE_DRAGON_DEFENSE = 45;
    public const int OFFICER_EFFECT_TYPE_DRAGON_INTELLI = 46;
    public const int OFFICER_EFFECT_TYPE_DRAGON_AGILITY = 47;
    public const int OFFICER_EFFECT_TYPE_ALL_ATTACK = 48;
    public const int OFFICER_EFFECT_TYPE_ALL_DEFENSE = 49;
    public const int OFFICER_EFFECT_TYPE_ALL_INTELLI = 50;
    public const int OFFICER_EFFECT_TYPE_ALL_AGILITY = 51;
    /// <summary>
    /// Indexes of three string tables in the battle core, 0 to 2.
    /// </summary>
    public const int BATTLE_CORE_BASE_PARAM_STR_TBL = 0;
    public const int BATTLE_CORE_BASE_BUFF_ATTR_STR_TBL = 1;
    public const int BATTLE_CORE_BASE_SKILL_PARAM_STR_TBL = 2;
    /// <summary>
    /// Battle result codes 0 to 8. The DUNGEON_ forms 6 to 8 repeat GET (2), DROP (3) and DAMAGE
    /// (1) for dungeon use.
    /// </summary>
    public const int BTL_BASE_RESULT_NONE = 0;
    public const int BTL_BASE_RESULT_DAMAGE = 1;
    public const int BTL_BASE_RESULT_GET = 2;
    public const int BTL_BASE_RESULT_DROP = 3;
    public const int BTL_BASE_RESULT_BREAK = 4;
    public const int BTL_BASE_RESULT_HEAL = 5;
    public const int BTL_BASE_RESULT_DUNGEON_GET = 6;
    public const int BTL_BASE_RESULT_DUNGEON_DROP = 7;
    public const int BTL_BASE_RESULT_DUNGEON_DAMAGE = 8;
    /// <summary>
    /// Hero house bonus kinds. Codes 1 to 4 are the PARAM_* stat order ATTACK, DEFENSE, INTELLI,
    /// AGILITY shifted up by one, since 0 is NONE.
    /// </summary>
    public const int HERO_HOUSE_BONUS_NONE = 0;
    public const int HERO_HOUSE_BONUS_ATTACK = 1;
    public const int HERO_HOUSE_BONUS_DEFENSE = 2;
    public const int HERO_HOUSE_BONUS_INTELLI = 3;
    public const int HERO_HOUSE_BONUS_AGILITY = 4;
    public const int HERO_HOUSE_BONUS_CREATE = 5;
    public const int HERO_HOUSE_BONUS_EXP = 6;
    /// <summary>
    /// Material kinds 0 to 3. MATERIAL_TYPE_MAX (4) is the count. FRIEND_PRESENT_TYPE_* uses
    /// exactly the same values and order.
    /// </summary>
    public const int MATERIAL_TYPE_STONE = 0;
    public const int MATERIAL_TYPE_WOOD = 1;
    public const int MATERIAL_TYPE_IRON = 2;
    public const int MATERIAL_TYPE_FOOD = 3;
    public const int MATERIAL_TYPE_MAX = 4;
    public const int FRIEND_PRESENT_TYPE_STONE = 0;
    public const int FRIEND_PRESENT_TYPE_WOOD = 1;
    public const int FRIEND_PRESENT_TYPE_IRON = 2;
    public const int FRIEND_PRESENT_TYPE_FOOD = 3;
    public const int FRIEND_PRESENT_TYPE_MAX = 4;
    /// <summary>
    /// Monster states 0 to 7 and commander states 0 to 4. The first four agree, WAIT to
    /// BATTLE_RETURN. BATTLE_REINFORCEMENT is 5 for monsters but 4 for commanders, so the state
    /// codes cannot be copied between them.
    /// </summary>
    public const int MONSTER_STATE_WAIT = 0;
    public const int MONSTER_STATE_UNIT = 1;
    public const int MONSTER_STATE_BATTLE_SORTIE = 2;
    public const int MONSTER_STATE_BATTLE_RETURN = 3;
    public const int MONSTER_STATE_AUCTION = 4;
    public const int MONSTER_STATE_BATTLE_REINFORCEMENT = 5;
    public const int MONSTER_STATE_CREATE = 6;
    public const int MONSTER_STATE_WEAPON = 7;
    public const int COMMANDER_STATE_WAIT = 0;
    public const int COMMANDER_STATE_UNIT = 1;
    public const int COMMANDER_STATE_BATTLE_SORTIE = 2;
    public const int COMMANDER_STATE_BATTLE_RETURN = 3;
    public const int COMMANDER_STATE_BATTLE_REINFORCEMENT = 4;
    /// <summary>
    /// Unit readiness: 0 means the unit can sortie, and codes 1 to 9 each name a reason it cannot.
    /// A non-zero value is an error by this numbering.
    /// </summary>
    public const int UNIT_STATE_SORTIE = 0;
    public const int UNIT_STATE_ERROR_COMMANDER = 1;
    public const int UNIT_STATE_ERROR_FORMATION = 2;
    public const int UNIT_STATE_ERROR_COST_OVER = 3;
    public const int UNIT_STATE_ERROR_MONSTER_0_UNIT = 4;
    public const int UNIT_STATE_ERROR_MONSTER_STATE_CREATE = 5;
    public const int UNIT_STATE_ERROR_MONSTER_HEAD_COUNT_0 = 6;
    public const int UNIT_STATE_ERROR_STATE_BATTLE_SORTIE = 7;
    public const int UNIT_STATE_ERROR_STATE_BATTLE_RETURN = 8;
    public const int UNIT_STATE_ERROR_STATE_REINFORCEMENT = 9;
    /// <summary>
    /// Bonus source categories 0 to 7.
    /// </summary>
    public const int BONUS_CATEGORY_TITLE = 0;
    public const int BONUS_CATEGORY_CP = 1;
    public const int BONUS_CATEGORY_RESEARCH = 2;
    public const int BONUS_CATEGORY_TILE = 3;
    public const int BONUS_CATEGORY_RACE = 4;
    public const int BONUS_CATEGORY_PASSIVE_SKILL = 5;
    public const int BONUS_CATEGORY_PASSIVE_COMMAND = 6;
    public const int BONUS_CATEGORY_COMMANDER_CHARACTERISTIC = 7;
    /// <summary>
    /// Parameter indexes. The main stats are 0 to 5. The _SUB forms for ATTACK to SIEGE are each
    /// the main index plus 6 (DEFENSE 1 gives DEFENSE_SUB 7), and RANGE has no sub form. Bonus
    /// indexes follow from 11 to 18.
    /// </summary>
    public const int PARAM_ATTACK = 0;
    public const int PARAM_DEFENSE = 1;
    public const int PARAM_INTELLI = 2;
    public const int PARAM_AGILITY = 3;
    public const int PARAM_SIEGE = 4;
    public const int PARAM_RANGE = 5;
    public const int PARAM_ATTACK_SUB = 6;
    public const int PARAM_DEFENSE_SUB = 7;
    public const int PARAM_INTELLI_SUB = 8;
    public const int PARAM_AGILITY_SUB = 9;
    public const int PARAM_SIEGE_SUB = 10;
    public const int PARAM_BONUS_ALL = 11;
    public const int PARAM_BONUS_CREATE = 12;
    public const int PARAM_BONUS_EXP = 13;
    public const int PARAM_BONUS_REIGN = 14;
    public const int PARAM_BONUS_MARCH = 15;
    public const int PARAM_BONUS_SKILL_CHANGE = 16;
    public const int PARAM_BONUS_STAMINA = 17;
    public const int PARAM_BONUS_HC = 18;
    /// <summary>
    /// Monster size S 0 and L 1, and growth speed EARLY 0, STANDARD 1, SLOW 2.
    /// </summary>
    public const int MONSTER_SIZE_S = 0;
    public const int MONSTER_SIZE_L = 1;
    public const int MONSTER_GROWTH_EARLY = 0;
    public const int MONSTER_GROWTH_STANDARD = 1;
    public const int MONSTER_GROWTH_SLOW = 2;
    /// <summary>
    /// The head count cap is 9999 for both sizes. The awake bonuses are 3000 for S and 5000 for L.
    /// </summary>
    public const int MONSTER_MAX_HEAD_COUNT = 9999;
    public const int MONSTER_MAX_HEAD_COUNT_L_SIZE = 9999;
    public const int AWAKE_BONUS_HEAD_COUNT = 3000;
    public const int AWAKE_BONUS_HEAD_COUNT_L_SIZE = 5000;
    /// <summary>
    /// Commander characteristic: 0 nothing, 1 good, 2 weak.
    /// </summary>
    public const int COMMANDER_CHARACTERISTIC_NOTHING = 0;
    public const int COMMANDER_CHARACTERISTIC_GOOD = 1;
    public const int COMMANDER_CHARACTERISTIC_WEAK = 2;
    /// <summary>
    /// Card display codes for facing, movement and attack. In the attack types 5 to 14, each
    /// element has an odd base code and its _DISTANCE form is the next even number: FLAME 7 and
    /// FLAME_DISTANCE 8.
    /// </summary>
    public const int CARD_DIRECTION_FRONT = 0;
    public const int CARD_DIRECTION_LEFT = 1;
    public const int CARD_DIRECTION_RIGHT = 2;
    public const int CARD_MOVE_TYPE_WALK = 0;
    public const int CARD_MOVE_TYPE_FLIGHT = 1;
    public const int CARD_ATTACK_TYPE_SLASH = 0;
    public const int CARD_ATTACK_TYPE_BLOW = 1;
    public const int CARD_ATTACK_TYPE_PIERCE = 2;
    public const int CARD_ATTACK_TYPE_BITE = 3;
    public const int CARD_ATTACK_TYPE_ARROW = 4;
    public const int CARD_ATTACK_TYPE_MAGIC = 5;
    public const int CARD_ATTACK_TYPE_MAGIC_DISTANCE = 6;
    public const int CARD_ATTACK_TYPE_FLAME = 7;
    public const int CARD_ATTACK_TYPE_FLAME_DISTANCE = 8;
    public const int CARD_ATTACK_TYPE_ICE = 9;
    public const int CARD_ATTACK_TYPE_ICE_DISTANCE = 10;
    public const int CARD_ATTACK_TYPE_ROCK = 11;
    public const int CARD_ATTACK_TYPE_ROCK_DISTANCE = 12;
    public const int CARD_ATTACK_TYPE_WIND = 13;
    public const int CARD_ATTACK_TYPE_WIND_DISTANCE = 14;
    /// <summary>
    /// Damage shapes 0 to 7. These match SKILL_KIND_* only for 0 to 5, because 6 is RANGE_ALL here
    /// and 7 is ALL.
    /// </summary>
    public const int DAMAGE_TYPE_NONE = 0;
    public const int DAMAGE_TYPE_NORMAL = 1;
    public const int DAMAGE_TYPE_PIERCE = 2;
    public const int DAMAGE_TYPE_CLEAVE = 3;
    public const int DAMAGE_TYPE_BOMB_ALL = 4;
    public const int DAMAGE_TYPE_BOMB_CROSS = 5;
    public const int DAMAGE_TYPE_RANGE_ALL = 6;
    public const int DAMAGE_TYPE_ALL = 7;
    /// <summary>
    /// Sub-race codes 0 to 13, which also include the ARENA and GOBLIN_ARENA entries. They do not
    /// line up with the race codes by a fixed offset: GOBLIN is 1 here against
    /// SKILL_TARGET_RACE_GOBLIN 10, and BEE is 5 against 14.
    /// </summary>
    public const int RACE_SUB_NONE = 0;
    public const int RACE_SUB_GOBLIN = 1;
    public const int RACE_SUB_WOLF = 2;
    public const int RACE_SUB_ANT = 3;
    public const int RACE_SUB_CENTAURUS = 4;
    public const int RACE_SUB_BEE = 5;
    public const int RACE_SUB_ARENA = 6;
    public const int RACE_SUB_GOBLIN_ARENA = 7;
    public const int RACE_SUB_SADAKO = 8;
    public const int RACE_SUB_DWARF = 9;
    public const int RACE_SUB_WEREWOLF = 10;
    public const int RACE_SUB_CRAWLER = 11;
    public const int RACE_SUB_LIZARDMAN = 12;
    public const int RACE_SUB_SAHUAGIN = 13;
    /// <summary>
    /// Sort keys for the monster unit view, 0 to 13. Sort order uses UPPER 0 and LOWER 1, which
    /// differs from the 1 and 2 used for present and auction sort direction.
    /// </summary>
    public const int MONSTER_UNIT_VIEW_SORT_KEY_NONE = 0;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_RARITY = 1;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_RACE = 2;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_COST = 3;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_LEVEL = 4;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_ATTACK = 5;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_DEFENSE = 6;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_INTELLI = 7;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_AGILITY = 8;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_SIEGE = 9;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_RANGE = 10;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_HEADCOUNT = 11;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_STAMINA = 12;
    public const int MONSTER_UNIT_VIEW_SORT_KEY_EDITION = 13;
    public const int MONSTER_UNIT_VIEW_SORT_ORDER_UPPER = 0;
    public const int MONSTER_UNIT_VIEW_SORT_ORDER_LOWER = 1;
    /// <summary>
    /// Item deletion causes 0 to 3, with FORCE_DELETE placed at 99 and no codes in between.
    /// </summary>
    public const int ITEM_DELETE_CAUSE_UNKNOWN = 0;
    public const int ITEM_DELETE_CAUSE_USER_SELECT = 1;
    public const int ITEM_DELETE_CAUSE_SYNTHESIS = 2;
    public const int ITEM_DELETE_CAUSE_INHERIT_RECEIPT_BEFORE = 3;
    public const int ITEM_DELETE_CAUSE_FORCE_DELETE = 99;
    /// <summary>
    /// Monster deletion causes 0 to 6. SKILL_LEARN_AGAIN is appended as 6, after
    /// INHERIT_RECEIPT_BEFORE.
    /// </summary>
    public const int MONSTER_DELETE_CAUSE_UNKNOWN = 0;
    public const int MONSTER_DELETE_CAUSE_USER_SELECT = 1;
    public const int MONSTER_DELETE_CAUSE_SKILL_LEVELUP = 2;
    public const int MONSTER_DELETE_CAUSE_SKILL_LEARN = 3;
    public const int MONSTER_DELETE_CAUSE_MONSTER_AWAKE = 4;
    public const int MONSTER_DELETE_CAUSE_INHERIT_RECEIPT_BEFORE = 5;
    public const int MONSTER_DELETE_CAUSE_SKILL_LEARN_AGAIN = 6;
    /// <summary>
    /// Skill levels, where SKILL_LEVEL_N equals N, from 0 to 20. SKILL_LEVEL_MAX is 20, the same as
    /// SKILL_LEVEL_20 and ITEM_LEVEL_MAX.
    /// </summary>
    public const int SKILL_LEVEL_0 = 0;
    public const int SKILL_LEVEL_1 = 1;
    public const int SKILL_LEVEL_2 = 2;
    public const int SKILL_LEVEL_3 = 3;
    public const int SKILL_LEVEL_4 = 4;
    public const int SKILL_LEVEL_5 = 5;
    public const int SKILL_LEVEL_6 = 6;
    public const int SKILL_LEVEL_7 = 7;
    public const int SKILL_LEVEL_8 = 8;
    public const int SKILL_LEVEL_9 = 9;
    public const int SKILL_LEVEL_10 = 10;
    public const int SKILL_LEVEL_11 = 11;
    public const int SKILL_LEVEL_12 = 12;
    public const int SKILL_LEVEL_13 = 13;
    public const int SKILL_LEVEL_14 = 14;
    public const int SKILL_LEVEL_15 = 15;
    public const int SKILL_LEVEL_16 = 16;
    public const int SKILL_LEVEL_17 = 17;
    public const int SKILL_LEVEL_18 = 18;
    public const int SKILL_LEVEL_19 = 19;
    public const int SKILL_LEVEL_20 = 20;
    public const int SKILL_LEVEL_MAX = 20;
    /// <summary>
    /// Skill slot numbers counted from 1. SKILL_IDX_5 equals MONSTER_SKILL_EQUIP_MAX (5), so a
    /// zero-based array position is the slot number minus one.
    /// </summary>
    public const int SKILL_IDX_1 = 1;
    public const int SKILL_IDX_2 = 2;
    public const int SKILL_IDX_3 = 3;
    public const int SKILL_IDX_4 = 4;
    public const int SKILL_IDX_5 = 5;
    /// <summary>
    /// Skill ID markers: 0 means no skill trained and -1 means learning failed. Real skill IDs are
    /// different from both.
    /// </summary>
    public const int SKILL_ID_UNTRAINED = 0;
    public const int SKILL_ID_LEARN_FAIL = -1;
    /// <summary>
    /// Learning outcome patterns 1 to 4, from HIGH to FAILURE.
    /// </summary>
    public const int SKILL_LEARN_PATTERN_HIGH = 1;
    public const int SKILL_LEARN_PATTERN_MIDDLE = 2;
    public const int SKILL_LEARN_PATTERN_LOW = 3;
    public const int SKILL_LEARN_PATTERN_FAILURE = 4;
    /// <summary>
    /// Monster synthesis kinds 1 to 4 and results 0 to 2. COMMANDER_SYNTHESIS_RESULT_* and
    /// EPILOGUE_TYPE_* use the same 0 to 2 result values.
    /// </summary>
    public const int MONSTER_SYNTHESIS_TYPE_UP = 1;
    public const int MONSTER_SYNTHESIS_TYPE_LEARN = 2;
    public const int MONSTER_SYNTHESIS_TYPE_AWAKE = 3;
    public const int MONSTER_SYNTHESIS_TYPE_LEARN_AGAIN = 4;
    public const int MONSTER_SYNTHESIS_RESULT_FAILED = 0;
    public const int MONSTER_SYNTHESIS_RESULT_SUCCESS = 1;
    public const int MONSTER_SYNTHESIS_RESULT_GREAT_SUCCESS = 2;
    /// <summary>
    /// Payment choice between DP (0) and CP (1). SKILL_COMBINE_USE_* and COMMANDER_COMBINE_USE_*
    /// repeat the same pair.
    /// </summary>
    public const int SKILL_DEL_PATTERN_DP = 0;
    public const int SKILL_DEL_PATTERN_CP = 1;
    /// <summary>
    /// Bounds for skill combination: 10000 at the top and a zero rate at the bottom.
    /// </summary>
    public const int SKILL_COMBINE_RANDOM_MAX = 10000;
    public const int SKILL_RATE_ZERO = 0;
    public const int SKILL_COMBINE_USE_DP = 0;
    public const int SKILL_COMBINE_USE_CP = 1;
    /// <summary>
    /// First learning (0) versus learning again (1). COMMANDER_COMBINE_FIRST and
    /// COMMANDER_COMBINE_AGAIN repeat the same values.
    /// </summary>
    public const int SKILL_LEARN_FIRST = 0;
    public const int SKILL_LEARN_AGAIN = 1;
    /// <summary>
    /// Fee IDs spaced 10 apart from 6000000: skill up, skill learn, skill delete.
    /// </summary>
    public const int SKILL_COMBINE_FEE_ID_SKILL_UP = 6000000;
    public const int SKILL_COMBINE_FEE_ID_SKILL_LEARN = 6000010;
    public const int SKILL_COMBINE_FEE_ID_SKILL_DEL = 6000020;
    /// <summary>
    /// Skill-up power rule: 0 ignore, 1 same, 2 up.
    /// </summary>
    public const int MONSTER_SKILLUP_POWER_IGNORE = 0;
    public const int MONSTER_SKILLUP_POWER_SAME = 1;
    public const int MONSTER_SKILLUP_POWER_UP = 2;
    /// <summary>
    /// Awake bonus point of 50, and the two skill-up combine methods, 1 and 2.
    /// </summary>
    public const int AWAKE_BONUS_POINT = 50;
    public const int SKILL_UP_COMBINE_METHOD_POINT = 1;
    public const int SKILL_UP_COMBINE_METHOD_SOUL = 2;
    /// <summary>
    /// Commander synthesis kinds start at 1 (AWAKE) and 2 (AWAKE_AGAIN). No kind uses 0.
    /// </summary>
    public const int COMMANDER_SYNTHESIS_TYPE_AWAKE = 1;
    public const int COMMANDER_SYNTHESIS_TYPE_AWAKE_AGAIN = 2;
    public const int COMMANDER_COMBINE_USE_DP = 0;
    public const int COMMANDER_COMBINE_USE_CP = 1;
    public const int COMMANDER_COMBINE_FIRST = 0;
    public const int COMMANDER_COMBINE_AGAIN = 1;
    public const int COMMANDER_SYNTHESIS_RESULT_FAILED = 0;
    public const int COMMANDER_SYNTHESIS_RESULT_SUCCESS = 1;
    public const int COMMANDER_SYNTHESIS_RESULT_GREAT_SUCCESS = 2;
    /// <summary>
    /// CP log direction: 1 charge, 2 use. Charge type: 0 first, 1 regular. DP_LOG_TYPE_* and
    /// COIN_LOG_TYPE_* use the same 1 and 2 pair.
    /// </summary>
    public const int CP_LOG_TYPE_CHARGE = 1;
    public const int CP_LOG_TYPE_USE = 2;
    public const int CP_CHARGE_TYPE_FIRST = 0;
    public const int CP_CHARGE_TYPE_CHARGE = 1;
    public const int COIN_LOG_TYPE_GET = 1;
    public const int COIN_LOG_TYPE_USE = 2;
    /// <summary>
    /// Coin gain causes 0 to 10 and use causes 0 to 1, each starting with UNKOWN at 0. The spelling
    /// is part of the names.
    /// </summary>
    public const int COIN_GET_CAUSE_UNKOWN = 0;
    public const int COIN_GET_CAUSE_CP_USE = 1;
    public const int COIN_GET_CAUSE_LOGIN_BONUS = 2;
    public const int COIN_GET_CAUSE_RUINS_CHECK = 3;
    public const int COIN_GET_CAUSE_RUINS_GET = 4;
    public const int COIN_GET_CAUSE_ACTPLAY = 5;
    public const int COIN_GET_CAUSE_DUEL = 6;
    public const int COIN_GET_CAUSE_RAID_ARENA = 7;
    public const int COIN_GET_CAUSE_DEBRIS_ARENA = 8;
    public const int COIN_GET_CAUSE_MONSTER_COMBINE = 9;
    public const int COIN_GET_CAUSE_BATTLE = 10;
    public const int COIN_USE_CAUSE_UNKOWN = 0;
    public const int COIN_USE_CAUSE_COIN_SHOP = 1;
    /// <summary>
    /// Starting amounts: 300 material and 100 DP.
    /// </summary>
    public const int STARTUP_MATERIAL = 300;
    public const int STARTUP_DP = 100;
    /// <summary>
    /// Build task counts: 1 free build, up to 4 from a bonus, and reserve slots of 2 free, 2 from
    /// CP and 3 from public works.
    /// </summary>
    public const int TASK_BUILD_NUM_FREE = 1;
    public const int TASK_BUILD_NUM_PRISON_BONUS_MAX = 4;
    public const int TASK_BUILD_RESERVE_NUM_FREE = 2;
    public const int TASK_BUILD_RESERVE_NUM_CP_BONUS = 2;
    public const int TASK_BUILD_RESERVE_NUM_PUBLIC_WORKS_BONUS = 3;
    /// <summary>
    /// March kinds 0 to 4. MARCH_TYPE_MAX (5) is the count.
    /// </summary>
    public const int MARCH_TYPE_SORTIE = 0;
    public const int MARCH_TYPE_RETURN = 1;
    public const int MARCH_TYPE_REINFORCEMENT = 2;
    public const int MARCH_TYPE_ENEMY = 3;
    public const int MARCH_TYPE_RUINS = 4;
    public const int MARCH_TYPE_MAX = 5;
    /// <summary>
    /// Shop item categories 0 to 3.
    /// </summary>
    public const int SHOPITEM_CATEGORY_SET = 0;
    public const int SHOPITEM_CATEGORY_MATERIAL = 1;
    public const int SHOPITEM_CATEGORY_BATTLE = 2;
    public const int SHOPITEM_CATEGORY_ACTPLAY = 3;
    /// <summary>
    /// Shop item effect codes grouped by thousands, with _SET or neighbouring forms one step above
    /// a base (MATERIAL_BONUS 1000 and MATERIAL_BONUS_SET 1001). Larger groups sit at 10000 to
    /// 12000 and 100000 to 100200. SHOPITEM_EFFECT_MAX is 16, far below the codes themselves, so it
    /// does not bound them.
    /// </summary>
    public const int SHOPITEM_EFFECT_NONE = 0;
    public const int SHOPITEM_EFFECT_MATERIAL_BONUS = 1000;
    public const int SHOPITEM_EFFECT_MATERIAL_BONUS_SET = 1001;
    public const int SHOPITEM_EFFECT_COST_BONUS = 2000;
    public const int SHOPITEM_EFFECT_COST_BONUS_SET = 2001;
    public const int SHOPITEM_EFFECT_MONSTER_CAPACITY_UP = 2500;
    public const int SHOPITEM_EFFECT_ITEM_CAPACITY_UP = 2501;
    public const int SHOPITEM_EFFECT_ATTACK_BONUS = 3000;
    public const int SHOPITEM_EFFECT_DEFENSE_BONUS = 3001;
    public const int SHOPITEM_EFFECT_BATTLE_BONUS_SET = 3002;
    public const int SHOPITEM_EFFECT_EXP_BONUS = 3010;
    public const int SHOPITEM_EFFECT_EXP_BONUS_COMMANDER = 3020;
    public const int SHOPITEM_EFFECT_GAME_PLUS = 4000;
    public const int SHOPITEM_EFFECT_DUNGEON_CHALLENGE = 10000;
    public const int SHOPITEM_EFFECT_SOUL_BOX = 11000;
    public const int SHOPITEM_EFFECT_CONSUME_ITEM = 12000;
    public const int SHOPITEM_EFFECT_KIWAMI_SET = 100000;
    public const int SHOPITEM_EFFECT_HAJIMETE_SET = 100100;
    public const int SHOPITEM_EFFECT_BEGINNER_SET = 100200;
    public const int SHOPITEM_EFFECT_MAX = 16;
    /// <summary>
    /// Actplay job equipment slots: weapon 0, protector 1 and four orbs 2 to 5. BUFSIZE (6) is the
    /// slot count and array length.
    /// </summary>
    public const int ACTPLAY_JOB_ITEM_SLOT_WEAPON = 0;
    public const int ACTPLAY_JOB_ITEM_SLOT_PROTECTOR = 1;
    public const int ACTPLAY_JOB_ITEM_SLOT_ORB1 = 2;
    public const int ACTPLAY_JOB_ITEM_SLOT_ORB2 = 3;
    public const int ACTPLAY_JOB_ITEM_SLOT_ORB3 = 4;
    public const int ACTPLAY_JOB_ITEM_SLOT_ORB4 = 5;
    public const int ACTPLAY_JOB_ITEM_SLOT_BUFSIZE = 6;
    /// <summary>
    /// Two item monster slots, A 0 and B 1, with BUFSIZE 2. Each slot status is NONE 0, LOCK 1 or
    /// OPEN 2, with BUFSIZE 3.
    /// </summary>
    public const int ITEM_MONSTER_SLOT_A = 0;
    public const int ITEM_MONSTER_SLOT_B = 1;
    public const int ITEM_MONSTER_SLOT_BUFSIZE = 2;
    public const int ITEM_MONSTER_SLOT_STATUS_NONE = 0;
    public const int ITEM_MONSTER_SLOT_STATUS_LOCK = 1;
    public const int ITEM_MONSTER_SLOT_STATUS_OPEN = 2;
    public const int ITEM_MONSTER_SLOT_STATUS_BUFSIZE = 3;
    /// <summary>
    /// Actplay job skill slots A to D at 0 to 3 and R at 4. ACTPLAY_JOB_SKILL_SLOT_MAX (5) is the
    /// count.
    /// </summary>
    public const int ACTPLAY_JOB_SKILL_SLOT_A = 0;
    public const int ACTPLAY_JOB_SKILL_SLOT_B = 1;
    public const int ACTPLAY_JOB_SKILL_SLOT_C = 2;
    public const int ACTPLAY_JOB_SKILL_SLOT_D = 3;
    public const int ACTPLAY_JOB_SKILL_SLOT_R = 4;
    public const int ACTPLAY_JOB_SKILL_SLOT_MAX = 5;
    /// <summary>
    /// Job 0 means none. Job levels go up to 99, and a change of job needs level 20.
    /// </summary>
    public const int JOB_NONE = 0;
    public const int JOB_LEVEL_VALMAX = 99;
    public const int JOB_CHANGE_NEED_LEVEL = 20;
    /// <summary>
    /// Weapon effect codes 0 to 20. Killer effects take 1 to 9, enchants 10 to 13, and other
    /// effects 14 to 20.
    /// </summary>
    public const int WEAPON_MONSTER_EFFECT_NONE = 0;
    public const int WEAPON_MONSTER_EFFECT_BEAST_KILLER = 1;
    public const int WEAPON_MONSTER_EFFECT_UNDEAD_KILLER = 2;
    public const int WEAPON_MONSTER_EFFECT_HUMAN_KILLER = 3;
    public const int WEAPON_MONSTER_EFFECT_DEMIHUMAN_KILLER = 4;
    public const int WEAPON_MONSTER_EFFECT_DEMON_KILLER = 5;
    public const int WEAPON_MONSTER_EFFECT_GIANT_KILLER = 6;
    public const int WEAPON_MONSTER_EFFECT_ELEMENT_KILLER = 7;
    public const int WEAPON_MONSTER_EFFECT_MACHINE_KILLER = 8;
    public const int WEAPON_MONSTER_EFFECT_DRAGON_KILLER = 9;
    public const int WEAPON_MONSTER_EFFECT_FIRE_ENCHANT = 10;
    public const int WEAPON_MONSTER_EFFECT_ICE_ENCHANT = 11;
    public const int WEAPON_MONSTER_EFFECT_POISON_ENCHANT = 12;
    public const int WEAPON_MONSTER_EFFECT_THUNDER_ENCHANT = 13;
    public const int WEAPON_MONSTER_EFFECT_SELF_CURE = 14;
    public const int WEAPON_MONSTER_EFFECT_DRAIN = 15;
    public const int WEAPON_MONSTER_EFFECT_ENERGY_SAVE = 16;
    public const int WEAPON_MONSTER_EFFECT_BASE_BOOST = 17;
    public const int WEAPON_MONSTER_EFFECT_EXTRA_BOOST = 18;
    public const int WEAPON_MONSTER_EFFECT_PASSIVE_BOOST = 19;
    public const int WEAPON_MONSTER_EFFECT_SABOTAGE = 20;
    /// <summary>
    /// Actplay result: 0 not played, 1 clear, 2 boss, 3 before boss.
    /// </summary>
    public const int ACTPLAY_RESULT_NOTPLAY = 0;
    public const int ACTPLAY_RESULT_CLEAR = 1;
    public const int ACTPLAY_RESULT_BOSS = 2;
    public const int ACTPLAY_RESULT_BEFORE_BOSS = 3;
    /// <summary>
    /// Mail limits. Bodies may be 1024 characters, 8 times the 128 allowed for subjects. Each box
    /// stores up to 200 mails and up to 100 can be protected. The box IDs start at 1, while the
    /// opened, protected and draft flags are 0 or 1.
    /// </summary>
    public const int MAIL_SUBJECT_MAX_LENGTH = 128;
    public const int MAIL_BODY_MAX_LENGTH = 1024;
    public const int MAIL_IN_BOX = 1;
    public const int MAIL_SENT_BOX = 2;
    public const int MAIL_IN_BOX_MAX_STORE = 200;
    public const int MAIL_SENT_BOX_MAX_STORE = 200;
    public const int MAIL_MAX_PROTECT = 100;
    public const int MAIL_NOT_OPENED = 0;
    public const int MAIL_OPENED = 1;
    public const int MAIL_NOT_PROTECTED = 0;
    public const int MAIL_PROTECTED = 1;
    public const int MAIL_SAVE_DRAFT = 1;
    public const int MAIL_NOT_SAVE_DRAFT = 0;
    /// <summary>
    /// Reserved sender IDs, both negative. The system ID is -2147483648, the smallest int
    /// (int.MinValue). Negating it in int arithmetic gives int.MinValue again when unchecked and
    /// throws OverflowException in a checked context.
    /// </summary>
    public const int MAIL_SYSTEM_USER_ID = -2147483648;
    public const int MAIL_SNS_USER_ID = -1;
    /// <summary>
    /// Mail rows shown in the inbox: 120.
    /// </summary>
    public const int MAIL_LINE_IN_BOX = 120;
    /// <summary>
    /// Gacha kinds 0 to 8. NONE is 0, and CP_AND_TICKET is appended as 8.
    /// </summary>
    public const int GACHA_TYPE_NONE = 0;
    public const int GACHA_TYPE_TICKET = 1;
    public const int GACHA_TYPE_CRYSTAL = 2;
    public const int GACHA_TYPE_CP = 3;
    public const int GACHA_TYPE_EVENT = 4;
    public const int GACHA_TYPE_EX = 5;
    public const int GACHA_TYPE_SECRET = 6;
    public const int GACHA_TYPE_OPENING = 7;
    public const int GACHA_TYPE_CP_AND_TICKET = 8;
    /// <summary>
    /// Ticket display kinds 0 to 10, with NONE at 0.
    /// </summary>
    public const int GACHA_TICKET_DISP_TYPE_NONE = 0;
    public const int GACHA_TICKET_DISP_TYPE_CLEAR_BONUS = 1;
    public const int GACHA_TICKET_DISP_TYPE_CRYSTAL = 2;
    public const int GACHA_TICKET_DISP_TYPE_GOLD = 3;
    public const int GACHA_TICKET_DISP_TYPE_PREMIUMR = 4;
    public const int GACHA_TICKET_DISP_TYPE_PREMIUMSR = 5;
    public const int GACHA_TICKET_DISP_TYPE_EVENT = 6;
    public const int GACHA_TICKET_DISP_TYPE_EXTRA = 7;
    public const int GACHA_TICKET_DISP_TYPE_CONQUEST = 8;
    public const int GACHA_TICKET_DISP_TYPE_OPENING = 9;
    public const int GACHA_TICKET_DISP_TYPE_LEGEND = 10;
    /// <summary>
    /// Gacha visibility and availability. The names pair a display flag with a get flag: 0 hides
    /// the gacha and blocks it, and 1 shows it and allows it. Codes 2, 3 and 5 show it but block it
    /// for a stated reason, and 4 shows it and allows it with a ticket only.
    /// </summary>
    public const int GACHA_DISP_GET_STATUS_DISP_NG_GET_NG = 0;
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK = 1;
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_LEVEL = 2;
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_DUNGEON = 3;
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_OK_TICKET_ONLY = 4;
    public const int GACHA_DISP_GET_STATUS_DISP_OK_GET_NG_BOX_EMPTY = 5;
    /// <summary>
    /// Caps: 200 pack history entries and 9999 of each ticket kind.
    /// </summary>
    public const int PACK_HISTORY_MAX = 200;
    public const int CRYSTAL_TICKET_NUM_MAX = 9999;
    public const int GOLD_TICKET_NUM_MAX = 9999;
    /// <summary>
    /// Gacha ID ranges, inclusive and non-overlapping: legend 400000 to 499999, campaign 500000 to
    /// 599999, conquest 600000 to 699999, soul 1000000 to 1999999, campaign add 5000000 to 5999999.
    /// The campaign add range is the campaign range times ten, so appending one digit to campaign
    /// ID 523000 gives a value from 5230000 to 5230009, inside it.
    /// </summary>
    public const int CAMPAIGN_GACHA_ID_MIN = 500000;
    public const int CAMPAIGN_GACHA_ID_MAX = 599999;
    public const int CAMPAIGN_GACHA_ID_ADD_MIN = 5000000;
    public const int CAMPAIGN_GACHA_ID_ADD_MAX = 5999999;
    public const int LEGEND_GACHA_ID_MIN = 400000;
    public const int LEGEND_GACHA_ID_MAX = 499999;
    public const int CONQUEST_GACHA_ID_MIN = 600000;
    public const int CONQUEST_GACHA_ID_MAX = 699999;
    public const int SOUL_GACHA_ID_MIN = 1000000;
    public const int SOUL_GACHA_ID_MAX = 1999999;
    /// <summary>
    /// Gacha bonus conditions 0 to 3: none, every time, by user count, by world count.
    /// </summary>
    public const int GACHA_BONUS_TYPE_NONE = 0;
    public const int GACHA_BONUS_TYPE_EVERY_TIME = 1;
    public const int GACHA_BONUS_TYPE_USER_COUNT = 2;
    public const int GACHA_BONUS_TYPE_WORLD_COUNT = 3;
    /// <summary>
    /// Gacha screen position: 0 none, then left, center and right as 1 to 3.
    /// </summary>
    public const int GACHA_INDEX_NONE = 0;
    public const int GACHA_INDEX_LEFT = 1;
    public const int GACHA_INDEX_CENTER = 2;
    public const int GACHA_INDEX_RIGHT = 3;
    /// <summary>
    /// Ticket log direction: DECREMENT 0, INCREMENT 1. Increase reasons are 0 to 9 and decrease
    /// reasons 0 to 1, and both lists use 0 for SYSTEM.
    /// </summary>
    public const int GACHA_TICKET_LOG_TYPE_DECREMENT = 0;
    public const int GACHA_TICKET_LOG_TYPE_INCREMENT = 1;
    public const int GACHA_TICKET_LOG_INC_REASON_SYSTEM = 0;
    public const int GACHA_TICKET_LOG_INC_REASON_ACTION = 1;
    public const int GACHA_TICKET_LOG_INC_REASON_PRESENT = 2;
    public const int GACHA_TICKET_LOG_INC_REASON_LOGIN_BONUS = 3;
    public const int GACHA_TICKET_LOG_INC_REASON_QUEST = 4;
    public const int GACHA_TICKET_LOG_INC_REASON_RUINS_CHECK = 5;
    public const int GACHA_TICKET_LOG_INC_REASON_RUINS_GET = 6;
    public const int GACHA_TICKET_LOG_INC_REASON_TOWER = 7;
    public const int GACHA_TICKET_LOG_INC_REASON_SNS = 8;
    public const int GACHA_TICKET_LOG_INC_REASON_DEBUG = 9;
    public const int GACHA_TICKET_LOG_DEC_REASON_SYSTEM = 0;
    public const int GACHA_TICKET_LOG_DEC_REASON_GACHA = 1;
    /// <summary>
    /// Poker hand codes 0 to 7, in the order listed from none to five of a kind. FLUSH is 4, below
    /// FULL_HOUSE at 5.
    /// </summary>
    public const int GACHA_POKER_HAND_NONE = 0;
    public const int GACHA_POKER_HAND_ONE_PAIR = 1;
    public const int GACHA_POKER_HAND_TWO_PAIR = 2;
    public const int GACHA_POKER_HAND_THREE_OF_A_KIND = 3;
    public const int GACHA_POKER_HAND_FLUSH = 4;
    public const int GACHA_POKER_HAND_FULL_HOUSE = 5;
    public const int GACHA_POKER_HAND_FOUR_OF_A_KIND = 6;
    public const int GACHA_POKER_HAND_FIVE_OF_A_KIND = 7;
    /// <summary>
    /// Boss gacha settings. The attack effect codes combine as bits: CRITICAL is 1, SFX is 2, and
    /// CRITICAL_SFX is 1 | 2 = 3.
    /// </summary>
    public const int GACHA_BOSS_MODE_NORMAL = 0;
    public const int GACHA_BOSS_MODE_ATTACK_UP = 1;
    public const int GACHA_BOSS_CALC_TYPE_SUB = 1;
    public const int GACHA_BOSS_CALC_TYPE_ADD = 2;
    public const int GACHA_BOSS_ATTACK_EFFECT_NORMAL = 0;
    public const int GACHA_BOSS_ATTACK_EFFECT_CRITICAL = 1;
    public const int GACHA_BOSS_ATTACK_EFFECT_SFX = 2;
    public const int GACHA_BOSS_ATTACK_EFFECT_CRITICAL_SFX = 3;
    /// <summary>
    /// Boss drop kind: 0 normal, 1 on defeat.
    /// </summary>
    public const int GACHA_BOSS_DROP_TYPE_NORMAL = 0;
    public const int GACHA_BOSS_DROP_TYPE_DEFEAT = 1;
    /// <summary>
    /// High-low game codes. The call is HIGH 0 or LOW 1, the mode is NORMAL 0 or TIME_BONUS 1, and
    /// the result is LOSE 0, WIN 1 or DRAW 2.
    /// </summary>
    public const int GACHA_HIGH_LOW_CALL_TYPE_HIGH = 0;
    public const int GACHA_HIGH_LOW_CALL_TYPE_LOW = 1;
    public const int GACHA_HIGH_LOW_MODE_NORMAL = 0;
    public const int GACHA_HIGH_LOW_MODE_TIME_BONUS = 1;
    public const int GACHA_HIGH_LOW_RESULT_TYPE_LOSE = 0;
    public const int GACHA_HIGH_LOW_RESULT_TYPE_WIN = 1;
    public const int GACHA_HIGH_LOW_RESULT_TYPE_DRAW = 2;
    /// <summary>
    /// Selection gacha step: FIRST 0, RETRY 1, RECEIVE 2. At most 10 draws are allowed.
    /// </summary>
    public const int GACHA_SELECTION_TYPE_FIRST = 0;
    public const int GACHA_SELECTION_TYPE_RETRY = 1;
    public const int GACHA_SELECTION_TYPE_RECEIVE = 2;
    public const int GACHA_SELECTTION_MAX_DRAW_NUM = 10;
    /// <summary>
    /// Battle outcomes. For 0 to 3, even codes mean the attacker side fell and odd codes mean the
    /// defender side fell, with 0 and 1 meaning everyone and 2 and 3 meaning the leader. DRAW is 4.
    /// </summary>
    public const int BATTLE_RESULT_ATTACK_DEAD_ALL = 0;
    public const int BATTLE_RESULT_DEFENSE_DEAD_ALL = 1;
    public const int BATTLE_RESULT_ATTACK_DEAD_LEADER = 2;
    public const int BATTLE_RESULT_DEFENSE_DEAD_LEADER = 3;
    public const int BATTLE_RESULT_DRAW = 4;
    /// <summary>
    /// Caps on how many quests appear at once: 8 normal, 13 campaign, 1 daily, 1 alliance.
    /// </summary>
    public const int QUEST_APPEAR_MAX = 8;
    public const int QUEST_APPEAR_CAMPAIGN_MAX = 13;
    public const int QUEST_APPEAR_DAILY_MAX = 1;
    public const int QUEST_APPEAR_ALLIANCE_MAX = 1;
    /// <summary>
    /// List style ICON 0 or LIST 1, and display format JSON 0 or HTML 1.
    /// </summary>
    public const int SORT_TYPE_ICON = 0;
    public const int SORT_TYPE_LIST = 1;
    public const int DISPLAY_TYPE_JSON = 0;
    public const int DISPLAY_TYPE_HTML = 1;
    /// <summary>
    /// Quest categories 0 to 7, with QUEST_CATEGORY_MAX (8) as the count. IGNORE_FOR_KPI is 999,
    /// well past MAX, so it does not fall within a category array's range.
    /// </summary>
    public const int QUEST_CATEGORY_MATERIAL = 0;
    public const int QUEST_CATEGORY_DEVELOPMENT = 1;
    public const int QUEST_CATEGORY_BATTLE = 2;
    public const int QUEST_CATEGORY_SOCIAL = 3;
    public const int QUEST_CATEGORY_ACTPLAY = 4;
    public const int QUEST_CATEGORY_SPECIAL = 5;
    public const int QUEST_CATEGORY_EVENT = 6;
    public const int QUEST_CATEGORY_ALLIANCE = 7;
    public const int QUEST_CATEGORY_MAX = 8;
    public const int QUEST_CATEGORY_IGNORE_FOR_KPI = 999;
    /// <summary>
    /// Quest picture source: 0 picture, 1 town tile.
    /// </summary>
    public const int QUEST_PIC_TYPE_PIC = 0;
    public const int QUEST_PIC_TYPE_TOWN_TILE = 1;
    /// <summary>
    /// Quest character poses 0 to 3 with MAX 4, and faces 0 to 7 with MAX 8. Each list starts at
    /// NORMAL 0.
    /// </summary>
    public const int QUEST_POSE_NORMAL = 0;
    public const int QUEST_POSE_YOROKOBI = 1;
    public const int QUEST_POSE_IKARI = 2;
    public const int QUEST_POSE_ODOROKI = 3;
    public const int QUEST_POSE_MAX = 4;
    public const int QUEST_FACE_NORMAL = 0;
    public const int QUEST_FACE_YOROKOBI = 1;
    public const int QUEST_FACE_JITOME = 2;
    public const int QUEST_FACE_IKARI = 3;
    public const int QUEST_FACE_ODOROKI = 4;
    public const int QUEST_FACE_NAKI = 5;
    public const int QUEST_FACE_AYATSURARE = 6;
    public const int QUEST_FACE_TEHEPERO = 7;
    public const int QUEST_FACE_MAX = 8;
    /// <summary>
    /// Campaign kinds 0 to 4 with CAMPAIGN_TYPE_MAX 5, and campaign image kinds 0 to 6.
    /// </summary>
    public const int CAMPAIGN_TYPE_NONE = 0;
    public const int CAMPAIGN_TYPE_QUEST = 1;
    public const int CAMPAIGN_TYPE_KEEP = 2;
    public const int CAMPAIGN_TYPE_DAILY = 3;
    public const int CAMPAIGN_TYPE_ALLIANCE = 4;
    public const int CAMPAIGN_TYPE_MAX = 5;
    public const int CAMPAIGN_IMAGE_TYPE_NONE = 0;
    public const int CAMPAIGN_IMAGE_TYPE_BONUS = 1;
    public const int CAMPAIGN_IMAGE_TYPE_SEASON_SPRING = 2;
    public const int CAMPAIGN_IMAGE_TYPE_SEASON_SUMMER = 3;
    public const int CAMPAIGN_IMAGE_TYPE_SEASON_AUTUM = 4;
    public const int CAMPAIGN_IMAGE_TYPE_SEASON_WINTER = 5;
    public const int CAMPAIGN_IMAGE_TYPE_CHRISTMAS = 6;
    /// <summary>
    /// Meaning of a quest condition's ID field, 0 to 12. NONE is 0.
    /// </summary>
    public const int QUEST_CONDITION_ID_TYPE_NONE = 0;
    public const int QUEST_CONDITION_ID_TYPE_QUEST_FLAG = 1;
    public const int QUEST_CONDITION_ID_TYPE_CLIENT_ACTION = 2;
    public const int QUEST_CONDITION_ID_TYPE_TOWN_TILE_TYPE = 3;
    public const int QUEST_CONDITION_ID_TYPE_QUEST_TREASURE = 4;
    public const int QUEST_CONDITION_ID_TYPE_MATERIAL = 5;
    public const int QUEST_CONDITION_ID_TYPE_RARITY = 6;
    public const int QUEST_CONDITION_ID_TYPE_SUPPORT = 7;
    public const int QUEST_CONDITION_ID_TYPE_ACTION_STAGE = 8;
    public const int QUEST_CONDITION_ID_TYPE_ACTION_STAGE_GROUP = 9;
    public const int QUEST_CONDITION_ID_TYPE_ACTION_MONSTER = 10;
    public const int QUEST_CONDITION_ID_TYPE_QUEST_FLAG_ALLIANCE = 11;
    public const int QUEST_CONDITION_ID_TYPE_MONSTER = 12;
    /// <summary>
    /// Meaning of a quest sub-condition: 0 none, 1 ID, 2 level, 3 value.
    /// </summary>
    public const int QUEST_SUB_CONDITION_NONE = 0;
    public const int QUEST_SUB_CONDITION_ID = 1;
    public const int QUEST_SUB_CONDITION_LEVEL = 2;
    public const int QUEST_SUB_CONDITION_VALUE = 3;
    /// <summary>
    /// Quest ranks. The best letter has the lowest code: S is 0 and C is 3.
    /// </summary>
    public const int QUEST_RANK_S = 0;
    public const int QUEST_RANK_A = 1;
    public const int QUEST_RANK_B = 2;
    public const int QUEST_RANK_C = 3;
    /// <summary>
    /// Quest treasure categories, support categories, and the support condition codes 0 to 8.
    /// </summary>
    public const int QUEST_TREASURE_CATEGORY_AREA_RELEASE = 0;
    public const int QUEST_TREASURE_CATEGORY_QUEST_TREASURE = 1;
    public const int SUPPORT_CATEGORY_PRODUCTION_SUPPORT = 0;
    public const int SUPPORT_CATEGORY_MILITARY_SUPPORT = 1;
    public const int SUPPORT_CATEGORY_BUILD_SUPPORT = 2;
    public const int SUPPORT_CONDITION_CONSUME_WOOD = 0;
    public const int SUPPORT_CONDITION_CONSUME_STONE = 1;
    public const int SUPPORT_CONDITION_CONSUME_IRON = 2;
    public const int SUPPORT_CONDITION_GET_CRYSTAL = 3;
    public const int SUPPORT_CONDITION_CREATE_TIME = 4;
    public const int SUPPORT_CONDITION_MARCH_TIME = 5;
    public const int SUPPORT_CONDITION_MARCH_TIME_EXP = 6;
    public const int SUPPORT_CONDITION_BUILD_TIME = 7;
    public const int SUPPORT_CONDITION_CONSUME_MATELRIAL_TOTAL = 8;
    /// <summary>
    /// Support message kinds 0 to 2. Support rank goes up to 99 and support days up to 10.
    /// </summary>
    public const int SUPPORT_MESSAGE_DISP = 0;
    public const int SUPPORT_MESSAGE_PRIZE = 1;
    public const int SUPPORT_MESSAGE_REPORT = 2;
    public const int SUPPORT_RANK_MAX = 99;
    public const int SUPPORT_DAY_MAX = 10;
    /// <summary>
    /// Ruins list caps: 20 for one's own ruins and 40 for the alliance's.
    /// </summary>
    public const int RUINS_LIST_OWN_MAX = 20;
    public const int RUINS_LIST_ALLIANCE_MAX = 40;
    /// <summary>
    /// Hint parameters: a coefficient of 2 and a base of 9 for castle and search alike. The debris
    /// hint has a half range of 7 and a maximum level of 99.
    /// </summary>
    public const int RUINS_HINT_CASTLE_COEFFICIENT = 2;
    public const int RUINS_HINT_CASTLE_BASE_VALUE = 9;
    public const int RUINS_HINT_SEARCH_COEFFICIENT = 2;
    public const int RUINS_HINT_SEARCH_BASE_VALUE = 9;
    public const int DEBRIS_HINT_HALF_RANGE = 7;
    public const int DEBRIS_HINT_MAX_LEVEL = 99;
    /// <summary>
    /// Ruins hint kinds 0 to 3, and ruins progress states 0 to 4 from none to capture complete.
    /// </summary>
    public const int RUINS_HINT_TYPE_NONE = 0;
    public const int RUINS_HINT_TYPE_RUINS = 1;
    public const int RUINS_HINT_TYPE_RAID = 2;
    public const int RUINS_HINT_TYPE_DEBRIS = 3;
    public const int RUINS_STATUS_NONE = 0;
    public const int RUINS_STATUS_NON_START = 1;
    public const int RUINS_STATUS_SORTIE = 2;
    public const int RUINS_STATUS_DURING_CAPTURE = 3;
    public const int RUINS_STATUS_CAPTURE_COMPLETE = 4;
    /// <summary>
    /// Ruins list page size of 20, and list scope 0 all, 1 user, 2 alliance.
    /// </summary>
    public const int RUINS_LIST_LINE_IN_PAGE = 20;
    public const int RUINS_LIST_TYPE_ALL = 0;
    public const int RUINS_LIST_TYPE_USER = 1;
    public const int RUINS_LIST_TYPE_ALLIANCE = 2;
    /// <summary>
    /// Report list scope and report kinds 0 to 34. The arena, raid, debris, rank and free-duel
    /// report groups each begin with an _ALL code, followed by their attack and defence forms.
    /// </summary>
    public const int REPORT_LIST_TYPE_USER = 0;
    public const int REPORT_LIST_TYPE_ALLIANCE = 1;
    public const int REPORT_TYPE_ALL = 0;
    public const int REPORT_TYPE_ATTACK = 1;
    public const int REPORT_TYPE_DEFENSE = 2;
    public const int REPORT_TYPE_ALLIANCE = 3;
    public const int REPORT_TYPE_ARENA_ALL = 4;
    public const int REPORT_TYPE_ARENA_DUEL_ALL = 5;
    public const int REPORT_TYPE_ARENA_DUEL_ATK = 6;
    public const int REPORT_TYPE_ARENA_DUEL_DEF = 7;
    public const int REPORT_TYPE_ARENA_EXAM = 8;
    public const int REPORT_TYPE_ARENA_DUEL_REGU_ALL = 9;
    public const int REPORT_TYPE_ARENA_DUEL_REGU_ATK = 10;
    public const int REPORT_TYPE_ARENA_DUEL_REGU_DEF = 11;
    public const int REPORT_TYPE_RAID_OPEN = 12;
    public const int REPORT_TYPE_RAID_CLEAR = 13;
    public const int REPORT_TYPE_DEBRIS_ARENA_ALL = 14;
    public const int REPORT_TYPE_DEBRIS_ARENA_ATK = 15;
    public const int REPORT_TYPE_DEBRIS_ARENA_DEF = 16;
    public const int REPORT_TYPE_DEBRIS_ARENA_ALLIANCE_ATK = 17;
    public const int REPORT_TYPE_DEBRIS_ARENA_ALLIANCE_DEF = 18;
    public const int REPORT_TYPE_RAID_ARENA_ALL = 19;
    public const int REPORT_TYPE_RAID_ARENA_ATK = 20;
    public const int REPORT_TYPE_RAID_ARENA_DEF = 21;
    public const int REPORT_TYPE_RAID_ARENA_ALLIANCE_ATK = 22;
    public const int REPORT_TYPE_RAID_ARENA_ALLIANCE_DEF = 23;
    public const int REPORT_TYPE_RAID_ARENA_INFO = 24;
    public const int REPORT_TYPE_DEBRIS_ARENA_INFO = 25;
    public const int REPORT_TYPE_DEBRIS_ARENA_WIN = 26;
    public const int REPORT_TYPE_ALLIANCE_RUINS_ATTACK = 27;
    public const int REPORT_TYPE_ALLIANCE_RUINS_INFO = 28;
    public const int REPORT_TYPE_RANK_ARENA_DUEL_ALL = 29;
    public const int REPORT_TYPE_RANK_ARENA_DUEL_ATK = 30;
    public const int REPORT_TYPE_RANK_ARENA_DUEL_DEF = 31;
    public const int REPORT_TYPE_FREE_ARENA_DUEL_ALL = 32;
    public const int REPORT_TYPE_FREE_ARENA_DUEL_ATK = 33;
    public const int REPORT_TYPE_FREE_ARENA_DUEL_DEF = 34;
    /// <summary>
    /// Reports show 20 rows a page with a cap of 400 rows, which is 400 / 20 = 20 pages.
    /// </summary>
    public const int REPORT_LINE_IN_PAGE = 20;
    public const int REPORT_LINE_MAX = 400;
    /// <summary>
    /// Name and coordinate filters for reports. FROM is 1, TO is 2 and FROM_OR_TO is 3, the bitwise
    /// OR of the two.
    /// </summary>
    public const int REPORT_NAME_FILTER_TYPE_NONE = 0;
    public const int REPORT_NAME_FILTER_TYPE_FROM = 1;
    public const int REPORT_NAME_FILTER_TYPE_TO = 2;
    public const int REPORT_NAME_FILTER_TYPE_FROM_OR_TO = 3;
    public const int REPORT_COORDINATE_FILTER_TYPE_NONE = 0;
    public const int REPORT_COORDINATE_FILTER_TYPE_FROM = 1;
    public const int REPORT_COORDINATE_FILTER_TYPE_TO = 2;
    public const int REPORT_COORDINATE_FILTER_TYPE_FROM_OR_TO = 3;
    /// <summary>
    /// Ranking modes 0 and 1, and ranking kinds 0 to 16.
    /// </summary>
    public const int RANKING_MODE_NORMAL = 0;
    public const int RANKING_MODE_NO_UPDATE_PREVIOUS = 1;
    public const int RANKING_TYPE_ALLIANCE = 0;
    public const int RANKING_TYPE_PERSONAL = 1;
    public const int RANKING_TYPE_PERSONAL_ATTACK = 2;
    public const int RANKING_TYPE_PERSONAL_DEFENSE = 3;
    public const int RANKING_TYPE_PERSONAL_DEFEAT = 4;
    public const int RANKING_TYPE_EVENT = 5;
    public const int RANKING_TYPE_ARENA = 6;
    public const int RANKING_TYPE_ARENA_LAST_WEEK = 7;
    public const int RANKING_TYPE_ARENA_DUEL_REGU = 8;
    public const int RANKING_TYPE_PERSONAL_RUINS = 9;
    public const int RANKING_TYPE_NATION = 10;
    public const int RANKING_TYPE_RAID = 11;
    public const int RANKING_TYPE_RAID_LAST_WEEK = 12;
    public const int RANKING_TYPE_PERSONAL_BOSS = 13;
    public const int RANKING_TYPE_RANK = 14;
    public const int RANKING_TYPE_TOTAL = 15;
    public const int RANKING_TYPE_TOTAL_LAST = 16;
    /// <summary>
    /// Arena ranking request modes, numbered from 1 to 4.
    /// </summary>
    public const int ARENA_RANKING_NET_REQUEST_MODE_ARENA = 1;
    public const int ARENA_RANKING_NET_REQUEST_MODE_RAID = 2;
    public const int ARENA_RANKING_NET_REQUEST_MODE_RANK = 3;
    public const int ARENA_RANKING_NET_REQUEST_MODE_TOTAL = 4;
    /// <summary>
    /// Nation scope 0 or 1, ruins ranking criteria 0 to 4, and rank movement STAY 0, DOWN 1, UP 2.
    /// </summary>
    public const int RANKING_NATION_TYPE_ALL = 0;
    public const int RANKING_NATION_TYPE_NATION = 1;
    public const int RANKING_RUINS_TYPE_SCORE = 0;
    public const int RANKING_RUINS_TYPE_DISCOVERY = 1;
    public const int RANKING_RUINS_TYPE_ATTACK = 2;
    public const int RANKING_RUINS_TYPE_UNIT = 3;
    public const int RANKING_RUINS_TYPE_COMPLETE = 4;
    public const int RANKING_TRANSITION_TYPE_STAY = 0;
    public const int RANKING_TRANSITION_TYPE_DOWN = 1;
    public const int RANKING_TRANSITION_TYPE_UP = 2;
    /// <summary>
    /// Ranking limits: 5 extra tabs, 20 rows a page, a score cap of 99999999 (which fits in an
    /// int), a correction value of 100, and section bounds S 10, A 30, B 100 in ascending order.
    /// </summary>
    public const int RANKING_ADDITIONAL_TAB_MAX_NUM = 5;
    public const int RANKING_LINE_IN_PAGE = 20;
    public const int RANKING_MAX_SCORE = 99999999;
    public const int RANKING_CORRECTION_VALUE = 100;
    public const int RANKING_SECTION_S = 10;
    public const int RANKING_SECTION_A = 30;
    public const int RANKING_SECTION_B = 100;
    /// <summary>
    /// State of the friend button on another user's profile, 0 to 3.
    /// </summary>
    public const int FRIEND_OTHER_USER_BUTTON_NONE = 0;
    public const int FRIEND_OTHER_USER_BUTTON_FRIEND_NOW = 1;
    public const int FRIEND_OTHER_USER_BUTTON_FRIEND_REQ = 2;
    public const int FRIEND_OTHER_USER_BUTTON_FRIEND_FULL = 3;
    /// <summary>
    /// Auction limits and codes: 10 bids, sort keys 0 to 17, -1 for the all filters, sort direction
    /// DESC 1 and ASC 2, search kinds 1 and 2, and bid states 0 to 7. The minimum bid is 10. The
    /// spellings DEFFENCE and REARITY are part of the names.
    /// </summary>
    public const int AUCTION_BID_MAX = 10;
    public const int AUCTION_SORT_KEY_UNSPECIFIED = 0;
    public const int AUCTION_SORT_KEY_START_PRICE = 1;
    public const int AUCTION_SORT_KEY_BID_NUM = 2;
    public const int AUCTION_SORT_KEY_DEADLINE_TIME = 3;
    public const int AUCTION_SORT_KEY_MONSTER_NAME = 4;
    public const int AUCTION_SORT_KEY_LEVEL = 5;
    public const int AUCTION_SORT_KEY_SKILL_LEVEL = 6;
    public const int AUCTION_SORT_KEY_ATTACK = 7;
    public const int AUCTION_SORT_KEY_DEFFENCE = 8;
    public const int AUCTION_SORT_KEY_INTELLI = 9;
    public const int AUCTION_SORT_KEY_COST = 10;
    public const int AUCTION_SORT_KEY_REARITY = 11;
    public const int AUCTION_SORT_KEY_AGILITY = 12;
    public const int AUCTION_SORT_KEY_SIEGE = 13;
    public const int AUCTION_SORT_KEY_ATTACKRANGE = 14;
    public const int AUCTION_SORT_KEY_EDITION = 15;
    public const int AUCTION_SORT_KEY_AWAKE_EXP = 16;
    public const int AUCTION_SORT_KEY_STATUS_POINT = 17;
    public const int AUCTION_FILTER_RACE_ALL = -1;
    public const int AUCTION_FILTER_RARITY_ALL = -1;
    public const int AUCTION_SORT_TYPE_DESC = 1;
    public const int AUCTION_SORT_TYPE_ASC = 2;
    public const int AUCTION_SEARCH_TYPE_MONSTER = 1;
    public const int AUCTION_SEARCH_TYPE_SKILL = 2;
    public const int AUCTION_SOLD_OUT = 1;
    public const int AUCTION_BID_STATE_NONE = 0;
    public const int AUCTION_BID_STATE_BIDDING = 1;
    public const int AUCTION_BID_STATE_KNOCK_DOWN = 2;
    public const int AUCTION_BID_STATE_PAYBACK = 3;
    public const int AUCTION_BID_STATE_NOT_BIDDING_ENABLE = 4;
    public const int AUCTION_BID_STATE_NOT_BIDDING_LIMIT_REACHED = 5;
    public const int AUCTION_BID_STATE_NOT_BIDDING_DP_SHORT = 6;
    public const int AUCTION_BID_STATE_ENABLE_IMMEDIATE_BID = 7;
    public const int AUCTION_MINIMUM_BID_PRICE = 10;
    /// <summary>
    /// DP log direction 1 charge, 2 use. A DP code or auction ID of -1 marks an invalid entry.
    /// </summary>
    public const int DP_LOG_TYPE_CHARGE = 1;
    public const int DP_LOG_TYPE_USE = 2;
    public const int DP_LOG_INVALID_DP_CODE = -1;
    public const int DP_LOG_INVALID_AUCTION_ID = -1;
    /// <summary>
    /// Default item holding of 100, the delete flag (0 not deleted, 1 deleted), and a default page
    /// row count of 20.
    /// </summary>
    public const int ITEM_HOLD_DEFAULT_NUM = 100;
    public const int DELETE_FLAG_NOT_DELETED = 0;
    public const int DELETE_FLAG_DELETED = 1;
    public const int PAGE_ROW_COUNT_DEFAULT = 20;
    /// <summary>
    /// Initial town tile IDs built on 100000. Castle levels are base + level (100001 to 100003),
    /// breakaway levels are base + 100 + level (100101 to 100103), the tutorial castle is base +
    /// 10, and the fortress is base + 1000.
    /// </summary>
    public const int TOWNTILE_INIT_CASTLE_BASE = 100000;
    public const int TOWNTILE_INIT_CASTLE_LEVEL1 = 100001;
    public const int TOWNTILE_INIT_CASTLE_LEVEL2 = 100002;
    public const int TOWNTILE_INIT_CASTLE_LEVEL3 = 100003;
    public const int TOWNTILE_INIT_CASTLE_BREAKAWAY_LV1 = 100101;
    public const int TOWNTILE_INIT_CASTLE_BREAKAWAY_LV2 = 100102;
    public const int TOWNTILE_INIT_CASTLE_BREAKAWAY_LV3 = 100103;
    public const int TOWNTILE_INIT_FORTRESS = 101000;
    public const int TOWNTILE_INIT_CASTLE_TUTRIAL = 100010;
    /// <summary>
    /// Tile categories 0 to 7. TILE_CATEGORY_MAX (8) is the count.
    /// </summary>
    public const int TILE_CATEGORY_NONE = 0;
    public const int TILE_CATEGORY_NATURAL = 1;
    public const int TILE_CATEGORY_OBSTACLE = 2;
    public const int TILE_CATEGORY_CASTLE = 3;
    public const int TILE_CATEGORY_FORTRESS = 4;
    public const int TILE_CATEGORY_PRODUCT = 5;
    public const int TILE_CATEGORY_MILITARY = 6;
    public const int TILE_CATEGORY_SYMBOL = 7;
    public const int TILE_CATEGORY_MAX = 8;
    /// <summary>
    /// How a tile effect value is read: 0 none, 1 level up, 2 level up by percent, 3 level up time,
    /// 4 string.
    /// </summary>
    public const int TILE_EFFECT_VALUE_TYPE_NONE = 0;
    public const int TILE_EFFECT_VALUE_TYPE_LVUP = 1;
    public const int TILE_EFFECT_VALUE_TYPE_LVUP_PERCENT = 2;
    public const int TILE_EFFECT_VALUE_TYPE_LVUP_TIME = 3;
    public const int TILE_EFFECT_VALUE_TYPE_STRING = 4;
    /// <summary>
    /// Obstacle tile stages: 0 monster present, 1 removal can start, 2 removal can complete.
    /// </summary>
    public const int OBSTACLE_TILE_LEVEL_MONSTER_EXIST = 0;
    public const int OBSTACLE_TILE_LEVEL_LEAVE_START_ENABLE = 1;
    public const int OBSTACLE_TILE_LEVEL_LEAVE_COMPLETE_ENABLE = 2;
    /// <summary>
    /// Album kinds 0 to 5, and the award codes: 3 awards shown on a profile, grades 0 to 4, icon
    /// kinds 0 to 8, conditions 0 to 4, and condition slots A 0 and B 1.
    /// </summary>
    public const int ALBUM_TYPE_MONSTER = 0;
    public const int ALBUM_TYPE_ITEM = 1;
    public const int ALBUM_TYPE_AWARD = 2;
    public const int ALBUM_TYPE_ACTPLAY_JOB = 3;
    public const int ALBUM_TYPE_USE_CP = 4;
    public const int ALBUM_TYPE_QUEST = 5;
    public const int AWARD_PROFILE_DISPLAY_NUM = 3;
    public const int AWARD_GRADE_NONE = 0;
    public const int AWARD_GRADE_BRONZE = 1;
    public const int AWARD_GRADE_SILVER = 2;
    public const int AWARD_GRADE_GOLD = 3;
    public const int AWARD_GRADE_RAINBOW = 4;
    public const int AWARD_ICON_TYPE_NONE = 0;
    public const int AWARD_ICON_TYPE_ACTION = 1;
    public const int AWARD_ICON_TYPE_PRODUCT = 2;
    public const int AWARD_ICON_TYPE_GOVERNMENT = 3;
    public const int AWARD_ICON_TYPE_DIPLOMACY = 4;
    public const int AWARD_ICON_TYPE_WAR = 5;
    public const int AWARD_ICON_TYPE_SPECIAL = 6;
    public const int AWARD_ICON_TYPE_ARENA = 7;
    public const int AWARD_ICON_TYPE_NUIGURUMA = 8;
    public const int AWARD_CONDITION_NONE = 0;
    public const int AWARD_CONDITION_PRODUCT = 1;
    public const int AWARD_CONDITION_DEFEAT = 2;
    public const int AWARD_CONDITION_BOSS = 3;
    public const int AWARD_CONDITION_LAND = 4;
    public const int AWARD_CONDITION_SLOT_A = 0;
    public const int AWARD_CONDITION_SLOT_B = 1;
    /// <summary>
    /// Actplay room states 0 to 5, from none to user disconnect.
    /// </summary>
    public const int ACTPLAY_ROOM_STATE_NONE = 0;
    public const int ACTPLAY_ROOM_STATE_WAITING = 1;
    public const int ACTPLAY_ROOM_STATE_PLAYING = 2;
    public const int ACTPLAY_ROOM_STATE_COMPLETE = 3;
    public const int ACTPLAY_ROOM_STATE_DELETE = 4;
    public const int ACTPLAY_ROOM_STATE_USER_DISCONNECT = 5;
    /// <summary>
    /// Stamina figures: wait maximum 300, unit maximum 500, parameter penalty 100, experience bonus
    /// 200, awake bonus 700.
    /// </summary>
    public const int STAMINA_WAIT_VAL_MAX = 300;
    public const int STAMINA_UNIT_VAL_MAX = 500;
    public const int STAMINA_PARAM_PENALTY = 100;
    public const int STAMINA_EXP_BONUS = 200;
    public const int STAMINA_AWAKE_BONUS = 700;
    /// <summary>
    /// Actplay stage and hole codes. Stage ID 0 means none, and hole kinds are 0 to 2 with
    /// ACT_HOLE_TYPE_MAX 3. Switches use -1 for none and 0 to 3 otherwise, with ACT_SWITCH_MAX 4,
    /// so -1 has to be tested before using a switch as an index.
    /// </summary>
    public const int ACTPLAY_STAGE_ID_NONE = 0;
    public const int ACT_HOLE_TYPE_HOLE = 0;
    public const int ACT_HOLE_TYPE_KABE = 1;
    public const int ACT_HOLE_TYPE_HOLE_END = 2;
    public const int ACT_HOLE_TYPE_MAX = 3;
    public const int ACT_SWITCH_NONE = -1;
    public const int ACT_SWITCH_0 = 0;
    public const int ACT_SWITCH_1 = 1;
    public const int ACT_SWITCH_2 = 2;
    public const int ACT_SWITCH_3 = 3;
    public const int ACT_SWITCH_MAX = 4;
    /// <summary>
    /// Floor IDs 0 to 7 with ACT_STAGE_YUKA_ID_MAX 8. The two named families are interleaved
    /// (KAIHUKU at 1, 3, 4, 5 and DOKU at 2, 6, 7), so the number in a name is not derived from its
    /// value.
    /// </summary>
    public const int ACT_STAGE_YUKA_ID_NONE = 0;
    public const int ACT_STAGE_YUKA_ID_KAIHUKU_1 = 1;
    public const int ACT_STAGE_YUKA_ID_DOKU_1 = 2;
    public const int ACT_STAGE_YUKA_ID_KAIHUKU_2 = 3;
    public const int ACT_STAGE_YUKA_ID_KAIHUKU_3 = 4;
    public const int ACT_STAGE_YUKA_ID_KAIHUKU_4 = 5;
    public const int ACT_STAGE_YUKA_ID_DOKU_2 = 6;
    public const int ACT_STAGE_YUKA_ID_DOKU_3 = 7;
    public const int ACT_STAGE_YUKA_ID_MAX = 8;
    /// <summary>
    /// Enemy appearance modes. NONE is -1, the modes are 0 to 4, and ACT_EN_APPEAR_MAX (5) is the
    /// count.
    /// </summary>
    public const int ACT_EN_APPEAR_NONE = -1;
    public const int ACT_EN_APPEAR_START = 0;
    public const int ACT_EN_APPEAR_WAIT = 1;
    public const int ACT_EN_APPEAR_ENEMY = 2;
    public const int ACT_EN_APPEAR_SHOUKAN = 3;
    public const int ACT_EN_APPEAR_MIMIC = 4;
    public const int ACT_EN_APPEAR_MAX = 5;
    /// <summary>
    /// Actplay treasure outcomes 0 to 3.
    /// </summary>
    public const int ACT_TREASURE_TYPE_TREASURE = 0;
    public const int ACT_TREASURE_TYPE_BOMB = 1;
    public const int ACT_TREASURE_TYPE_POISON = 2;
    public const int ACT_TREASURE_TYPE_MIMIC = 3;
    /// <summary>
    /// Alliance report kinds 0 to 24. NONE is 0.
    /// </summary>
    public const int ALLIANCE_REPORT_TYPE_NONE = 0;
    public const int ALLIANCE_REPORT_TYPE_JOIN_ACCEPT = 1;
    public const int ALLIANCE_REPORT_TYPE_ADMIT_ACCEPT = 2;
    public const int ALLIANCE_REPORT_TYPE_LEAVE_ACCEPT = 3;
    public const int ALLIANCE_REPORT_TYPE_BANISH = 4;
    public const int ALLIANCE_REPORT_TYPE_BREAKAWAY = 5;
    public const int ALLIANCE_REPORT_TYPE_OWN_BREAKAWAY = 6;
    public const int ALLIANCE_REPORT_TYPE_LEADER_CHANGE = 7;
    public const int ALLIANCE_REPORT_TYPE_SUBLEADER_SET = 8;
    public const int ALLIANCE_REPORT_TYPE_SUBLEADER_UNSET = 9;
    public const int ALLIANCE_REPORT_TYPE_SUPPORT = 10;
    public const int ALLIANCE_REPORT_TYPE_STRING = 11;
    public const int ALLIANCE_REPORT_TYPE_CONFLUENCE = 12;
    public const int ALLIANCE_REPORT_TYPE_USER_INCORPORATION = 13;
    public const int ALLIANCE_REPORT_TYPE_INCORPORATION = 14;
    public const int ALLIANCE_REPORT_TYPE_INDEPENDENCE = 15;
    public const int ALLIANCE_REPORT_TYPE_NEW_LEADER = 16;
    public const int ALLIANCE_REPORT_TYPE_RUINS_DISCOVERY = 17;
    public const int ALLIANCE_REPORT_TYPE_RUINS_COMPLETE = 18;
    public const int ALLIANCE_REPORT_TYPE_TOWER_SIEGE_BONUS = 19;
    public const int ALLIANCE_REPORT_TYPE_TO_SLAVE = 20;
    public const int ALLIANCE_REPORT_TYPE_TO_SLAVE_FOR_ALLIANCE = 21;
    public const int ALLIANCE_REPORT_TYPE_BBS_JOIN_ACCEPT = 22;
    public const int ALLIANCE_REPORT_TYPE_BBS_LEAVE_ACCEPT = 23;
    public const int ALLIANCE_REPORT_TYPE_DEBRIS_KEY_GET = 24;
    /// <summary>
    /// Membership states 0 to 11, bulletin board join states 0 to 3, recruitment status 0 to 3, and
    /// alliance roles NONE 0, LEADER 1, SUBLEADER 2.
    /// </summary>
    public const int ALLIANCE_STATE_NONE = 0;
    public const int ALLIANCE_STATE_JOIN_REQ = 1;
    public const int ALLIANCE_STATE_JOIN_REQ_OTHER = 2;
    public const int ALLIANCE_STATE_BELONG = 3;
    public const int ALLIANCE_STATE_BELONG_OTHER = 4;
    public const int ALLIANCE_STATE_JOIN_REQ_ENABLE = 5;
    public const int ALLIANCE_STATE_JOIN_REQ_ENABLE_FOR_SLAVE = 6;
    public const int ALLIANCE_STATE_JOIN_REQ_ENABLE_FOR_MASTER = 7;
    public const int ALLIANCE_STATE_SLAVE_REQ_ENABLE = 8;
    public const int ALLIANCE_STATE_LEAVE_REQ_ENABLE = 9;
    public const int ALLIANCE_STATE_LEAVE_REQ = 10;
    public const int ALLIANCE_STATE_INVITE_REQ = 11;
    public const int JOIN_BBS_STATE_NONE = 0;
    public const int JOIN_BBS_STATE_JOIN_REQ = 1;
    public const int JOIN_BBS_STATE_JOIN = 2;
    public const int JOIN_BBS_STATE_JOIN_REQ_ENABLE = 3;
    public const int ALLIANCE_RECRUIT_NONE = 0;
    public const int ALLIANCE_RECRUIT_RECRUIT = 1;
    public const int ALLIANCE_RECRUIT_REFUSAL = 2;
    public const int ALLIANCE_RECRUIT_INVITE_WAIT = 3;
    public const int ALLIANCE_ROLE_NONE = 0;
    public const int ALLIANCE_ROLE_LEADER = 1;
    public const int ALLIANCE_ROLE_SUBLEADER = 2;
    /// <summary>
    /// Game plus alliance slots. The number in each name is its value plus one, so SLOT_3 is 2.
    /// </summary>
    public const int GAMEPLUS_ALLIANCE_SLOT_1 = 0;
    public const int GAMEPLUS_ALLIANCE_SLOT_2 = 1;
    public const int GAMEPLUS_ALLIANCE_SLOT_3 = 2;
    /// <summary>
    /// Rank value 999999, used to mean out of rank.
    /// </summary>
    public const int OUT_OF_RANK = 999999;
    /// <summary>
    /// Limits shared by three bulletin board families: 64-character subjects, 100 threads, 20 per
    /// page, 300 posts and 500-character bodies. Changing one family's limit leaves the other two
    /// unchanged.
    /// </summary>
    public const int BBS_SUBJECT_MAX = 64;
    public const int BBS_THREAD_MAX = 100;
    public const int BBS_PAGE_MAX = 20;
    public const int BBS_POST_MAX = 300;
    public const int BBS_MESSAGE_BODY_MAX = 500;
    public const int ALL_BBS_SUBJECT_MAX = 64;
    public const int ALL_BBS_THREAD_MAX = 100;
    public const int ALL_BBS_PAGE_MAX = 20;
    public const int ALL_BBS_POST_MAX = 300;
    public const int ALL_BBS_MESSAGE_BODY_MAX = 500;
    public const int JOIN_BBS_SUBJECT_MAX = 64;
    public const int JOIN_BBS_THREAD_MAX = 100;
    public const int JOIN_BBS_PAGE_MAX = 20;
    public const int JOIN_BBS_POST_MAX = 300;
    public const int JOIN_BBS_MESSAGE_BODY_MAX = 500;
    /// <summary>
    /// Castle siege states 0 to 3.
    /// </summary>
    public const int CASTLE_BESIEGED_STATE_DISABLE = 0;
    public const int CASTLE_BESIEGED_STATE_SETUP_NOW = 1;
    public const int CASTLE_BESIEGED_STATE_ON = 2;
    public const int CASTLE_BESIEGED_STATE_REQUEST = 3;
    /// <summary>
    /// Actplay dungeon category 0 or 1, and actplay skill categories 0 to 8, with PASSIVE last.
    /// </summary>
    public const int ACTPLAY_DUNGEON_CATEGORY_NORMAL = 0;
    public const int ACTPLAY_DUNGEON_CATEGORY_URA = 1;
    public const int ACTPLAY_SKILL_CATEGORY_BOUGYO = 0;
    public const int ACTPLAY_SKILL_CATEGORY_DAGEKI = 1;
    public const int ACTPLAY_SKILL_CATEGORY_IDOU = 2;
    public const int ACTPLAY_SKILL_CATEGORY_KAIFUKU = 3;
    public const int ACTPLAY_SKILL_CATEGORY_KYOUKA = 4;
    public const int ACTPLAY_SKILL_CATEGORY_MAHOU = 5;
    public const int ACTPLAY_SKILL_CATEGORY_SPECIAL = 6;
    public const int ACTPLAY_SKILL_CATEGORY_TYOUHATU = 7;
    public const int ACTPLAY_SKILL_CATEGORY_PASSIVE = 8;
    /// <summary>
    /// Length limits. IDs and names may be up to 12 characters, with user names at least 1.
    /// Passwords may be 6 to 12 characters inclusive. KCID_RECOMMEND_NUMBER is 3.
    /// </summary>
    public const int KCID_MAX_LENGTH = 12;
    public const int USER_NAME_MAX_LENGTH = 12;
    public const int USER_NAME_MIN_LENGTH = 1;
    public const int ALLIANCE_NAME_MAX_LENGTH = 12;
    public const int KCID_RECOMMEND_NUMBER = 3;
    public const int PASSWORD_MIN_LENGTH = 6;
    public const int PASSWORD_MAX_LENGTH = 12;
    /// <summary>
    /// Profile and alliance comment texts allow 500 characters each, the same as a bulletin board
    /// message body.
    /// </summary>
    public const int USER_PROFILE_LEN = 500;
    public const int ALLIANCE_COMMENT_LEN = 500;
    /// <summary>
    /// Profile showcase entry kind: 0 item, 1 award.
    /// </summary>
    public const int USER_PROFILE_ITEM_TYPE_ITEM = 0;
    public const int USER_PROFILE_ITEM_TYPE_AWARD = 1;
    /// <summary>
    /// Actplay resurrection. Methods are 0 none, 1 CP, 2 potion, with at most 5 resurrections.
    /// Status 0 means it may proceed, and codes 1 to 5 each name why it may not.
    /// </summary>
    public const int ACTPLAY_RESURRECTION_METHOD_NONE = 0;
    public const int ACTPLAY_RESURRECTION_METHOD_CP = 1;
    public const int ACTPLAY_RESURRECTION_METHOD_POTION = 2;
    public const int ACTPLAY_RESURRECTION_MAX = 5;
    public const int ACTPLAY_RESURRECTION_STATUS_OK = 0;
    public const int ACTPLAY_RESURRECTION_STATUS_NG_ALIVE = 1;
    public const int ACTPLAY_RESURRECTION_STATUS_NG_EXIT = 2;
    public const int ACTPLAY_RESURRECTION_STATUS_NG_MAX = 3;
    public const int ACTPLAY_RESURRECTION_STATUS_NG_LESS_CP = 4;
    public const int ACTPLAY_RESURRECTION_STATUS_NG_LESS_POTION = 5;
    /// <summary>
    /// Login stamp days. STAMP_DAY_NONE is 0, and valid days run from MIN 1 to MAX 21 inclusive,
    /// which is 21 days.
    /// </summary>
    public const int STAMP_DAY_NONE = 0;
    public const int STAMP_DAY_MIN = 1;
    public const int STAMP_DAY_MAX = 21;
    /// <summary>
    /// Stamp IDs for the login bonus variants, three separate fixed values.
    /// </summary>
    public const int LOGIN_STAMP_ID_LOGIN_BONUS = 9000;
    public const int LOGIN_STAMP_ID_LOGIN_BONUS_OBT = 99999;
    public const int LOGIN_STAMP_ID_LOGIN_BONUS_SPECIAL_WORLD = 20000;
    /// <summary>
    /// Color codes 0 to 7. COLOR_MAX (8) is the count.
    /// </summary>
    public const int COLOR_WHITE = 0;
    public const int COLOR_GREEN = 1;
    public const int COLOR_BLUE = 2;
    public const int COLOR_YELLOW = 3;
    public const int COLOR_GOLD = 4;
    public const int COLOR_ORANGE = 5;
    public const int COLOR_RED = 6;
    public const int COLOR_LIGHT_BLUE = 7;
    public const int COLOR_MAX = 8;
    /// <summary>
    /// Dungeon visibility and joinability, numbered like the first four GACHA_DISP_GET_STATUS_*
    /// codes: 0 hidden and blocked, 1 shown and allowed, 2 and 3 shown but blocked for a stated
    /// reason.
    /// </summary>
    public const int DUNGEON_DISP_JOIN_STATUS_DISP_NG_JOIN_NG = 0;
    public const int DUNGEON_DISP_JOIN_STATUS_DISP_OK_JOIN_OK = 1;
    public const int DUNGEON_DISP_JOIN_STATUS_DISP_OK_JOIN_NG_LEVEL = 2;
    public const int DUNGEON_DISP_JOIN_STATUS_DISP_OK_JOIN_NG_DUNGEON = 3;
    /// <summary>
    /// Entitlement kind: 0 consumed, 1 not consumed.
    /// </summary>
    public const int ENTITLEMENT_TYPE_CONSUME = 0;
    public const int ENTITLEMENT_TYPE_NOT_CONSUME = 1;
    /// <summary>
    /// Icon indexes for quest text, 0 to 29, with no count constant.
    /// </summary>
    public const int QUEST_ICON_SLAVE = 0;
    public const int QUEST_ICON_ALLIANCE_NAME = 1;
    public const int QUEST_ICON_USER_NAME = 2;
    public const int QUEST_ICON_CLEARBONUS = 3;
    public const int QUEST_ICON_CLY = 4;
    public const int QUEST_ICON_CP = 5;
    public const int QUEST_ICON_DP = 6;
    public const int QUEST_ICON_SAFE = 7;
    public const int QUEST_ICON_STONE = 8;
    public const int QUEST_ICON_ITEM = 9;
    public const int QUEST_ICON_FOOD = 10;
    public const int QUEST_ICON_WOOD = 11;
    public const int QUEST_ICON_MONS = 12;
    public const int QUEST_ICON_NEW = 13;
    public const int QUEST_ICON_IRON = 14;
    public const int QUEST_ICON_TICKET = 15;
    public const int QUEST_ICON_REIGN = 16;
    public const int QUEST_ICON_MARCH_SORTIE = 17;
    public const int QUEST_ICON_MARCH_RETURN = 18;
    public const int QUEST_ICON_MARCH_REINFORCEMENT = 19;
    public const int QUEST_ICON_MARCH_ENEMY = 20;
    public const int QUEST_ICON_RIGHT_ARROW = 21;
    public const int QUEST_ICON_ICON_QUEST_01 = 22;
    public const int QUEST_ICON_CHECK_00 = 23;
    public const int QUEST_ICON_CHECK_01 = 24;
    public const int QUEST_ICON_BUILD_PLAN = 25;
    public const int QUEST_ICON_POTION = 26;
    public const int QUEST_ICON_OTHER_TICKET = 27;
    public const int QUEST_ICON_DUNGEON_TICKET = 28;
    public const int QUEST_ICON_GEM = 29;
    /// <summary>
    /// Article rarity 0 to 2, article effect kinds 0 to 2, and a single condition kind, LAND 0.
    /// </summary>
    public const int ARTICLE_PRECIOUS_SILVER = 0;
    public const int ARTICLE_PRECIOUS_GOLD = 1;
    public const int ARTICLE_PRECIOUS_RAINBOW = 2;
    public const int ARTICLE_EFFECT_TYPE_MATERIAL_UP = 0;
    public const int ARTICLE_EFFECT_TYPE_UNIT_COST_UP = 1;
    public const int ARTICLE_EFFECT_TYPE_MONSTER_STRENGTHNING = 2;
    public const int ARTICLE_CONDITION_TYPE_LAND = 0;
    /// <summary>
    /// Where the lobby was opened from, 0 or 1. The default unit cost is 8.
    /// </summary>
    public const int LOBBY_ACCESS_FROM_ACT_TOP = 0;
    public const int LOBBY_ACCESS_FROM_LOBBY = 1;
    public const int UNIT_DEFAULT_COST = 8;
    /// <summary>
    /// Set kinds 0 to 2. SKILLSET_TYPE_* uses the same values.
    /// </summary>
    public const int SET_TYPE_NON = 0;
    public const int SET_TYPE_SKILL = 1;
    public const int SET_TYPE_ITEM = 2;
    /// <summary>
    /// Treasure contents 0 to 7. TREASURE_TYPE_NON (0) means none.
    /// </summary>
    public const int TREASURE_TYPE_NON = 0;
    public const int TREASURE_TYPE_ITEM = 1;
    public const int TREASURE_TYPE_CONSUME = 2;
    public const int TREASURE_TYPE_GACHA = 3;
    public const int TREASURE_TYPE_DP = 4;
    public const int TREASURE_TYPE_CRYSTAL = 5;
    public const int TREASURE_TYPE_COMMANDER_POINT = 6;
    public const int TREASURE_TYPE_COIN = 7;
    /// <summary>
    /// Device codes grouped by hundreds: one family in the 100s, one in the 200s and one in the
    /// 300s, with 0 for unknown and 999 for a browser. The 200 block goes from 200 straight to 202.
    /// </summary>
    public const int DEVICE_TYPE_UNKNOWN = 0;
    public const int DEVICE_TYPE_IPHONE_1G = 100;
    public const int DEVICE_TYPE_IPHONE_3G = 101;
    public const int DEVICE_TYPE_IPHONE_3GS = 102;
    public const int DEVICE_TYPE_IPHONE_4 = 103;
    public const int DEVICE_TYPE_IPHONE_4S = 104;
    public const int DEVICE_TYPE_IPHONE_5 = 105;
    public const int DEVICE_TYPE_IPOD_TOUCH_1G = 200;
    public const int DEVICE_TYPE_IPOD_TOUCH_2G = 202;
    public const int DEVICE_TYPE_IPOD_TOUCH_3G = 203;
    public const int DEVICE_TYPE_IPOD_TOUCH_4G = 204;
    public const int DEVICE_TYPE_IPOD_TOUCH_5G = 205;
    public const int DEVICE_TYPE_IPAD = 300;
    public const int DEVICE_TYPE_IPAD_2_WIFI = 301;
    public const int DEVICE_TYPE_IPAD_GSM = 302;
    public const int DEVICE_TYPE_IPAD_CDMA = 303;
    public const int DEVICE_TYPE_IPAD_2 = 304;
    public const int DEVICE_TYPE_IPAD_3G_WIFI = 305;
    public const int DEVICE_TYPE_IPAD_3G_4G = 306;
    public const int DEVICE_TYPE_IPAD_3G = 307;
    public const int DEVICE_TYPE_IPAD_MINI_1G = 308;
    public const int DEVICE_TYPE_IPAD_4G = 309;
    public const int DEVICE_TYPE_BROWSER = 999;
    /// <summary>
    /// Number format: 0 percent, 1 integer. APARTMENT_BONUS is 10.
    /// </summary>
    public const int NUM_TYPE_PERCENT = 0;
    public const int NUM_TYPE_INTEGER = 1;
    public const int APARTMENT_BONUS = 10;
    /// <summary>
    /// Reasons a result item was gained, 1 to 5. None of them uses 0.
    /// </summary>
    public const int RESULT_GET_FLOOR_CLEAR = 1;
    public const int RESULT_GET_BOSS_CLEAR = 2;
    public const int RESULT_GET_MISSION_CLEAR = 3;
    public const int RESULT_GET_CAMPAIGN = 4;
    public const int RESULT_GET_PARTICIPATION = 5;
    /// <summary>
    /// Tutorial modes 0 to 9. NONE is 0.
    /// </summary>
    public const int TUTORIAL_MODE_NONE = 0;
    public const int TUTORIAL_MODE_BUILD = 1;
    public const int TUTORIAL_MODE_REMOVE = 2;
    public const int TUTORIAL_MODE_UNIT = 3;
    public const int TUTORIAL_MODE_FIELD = 4;
    public const int TUTORIAL_MODE_SORTIE = 5;
    public const int TUTORIAL_MODE_REPORT = 6;
    public const int TUTORIAL_MODE_ACTION = 7;
    public const int TUTORIAL_MODE_SYNTHESIS = 8;
    public const int TUTORIAL_MODE_PROGRESS = 9;
    /// <summary>
    /// Linked account kinds 0 to 8.
    /// </summary>
    public const int OTHER_ACCOUNT_TYPE_MAIL_ADDRESS = 0;
    public const int OTHER_ACCOUNT_TYPE_KINGDOM_CONQUEST = 1;
    public const int OTHER_ACCOUNT_TYPE_TWITTER = 2;
    public const int OTHER_ACCOUNT_TYPE_NAKAMAP = 3;
    public const int OTHER_ACCOUNT_TYPE_FACE_BOOK = 4;
    public const int OTHER_ACCOUNT_TYPE_GOOGLE = 5;
    public const int OTHER_ACCOUNT_TYPE_SANGOKUSHI_CONQUEST = 6;
    public const int OTHER_ACCOUNT_TYPE_DEMONTRIBE = 7;
    public const int OTHER_ACCOUNT_TYPE_KINGDOM_CONQUEST_INHERIT = 8;
    /// <summary>
    /// Translation scope: 0 none, 1 mail, 2 bulletin board.
    /// </summary>
    public const int TRANSLATION_CATEGORY_NONE = 0;
    public const int TRANSLATION_CATEGORY_MAIL = 1;
    public const int TRANSLATION_CATEGORY_BBS = 2;
    public const int SKILLSET_TYPE_NON = 0;
    public const int SKILLSET_TYPE_SKILL = 1;
    public const int SKILLSET_TYPE_ITEM = 2;
    /// <summary>
    /// Six auto HP settings, 0 to 5, where the number in the name equals the value.
    /// </summary>
    public const int HP_AUTO_00 = 0;
    public const int HP_AUTO_01 = 1;
    public const int HP_AUTO_02 = 2;
    public const int HP_AUTO_03 = 3;
    public const int HP_AUTO_04 = 4;
    public const int HP_AUTO_05 = 5;
    /// <summary>
    /// Social feed event kinds, contiguous from 0 to 33. The spellings SEIZI, SEIZE and COMANDER
    /// are part of the names.
    /// </summary>
    public const int SNS_FEED_TYPE_SNS_FEED_GET_MONSTER_R = 0;
    public const int SNS_FEED_TYPE_SNS_FEED_GET_MONSTER_SR = 1;
    public const int SNS_FEED_TYPE_SNS_FEED_SEIZI_TOWER = 2;
    public const int SNS_FEED_TYPE_SNS_FEED_SEIZE_DEBRIS = 3;
    public const int SNS_FEED_TYPE_SNS_FEED_ALLIANCE_MEMBER_NUM = 4;
    public const int SNS_FEED_TYPE_SNS_FEED_PLAYER_LV = 5;
    public const int SNS_FEED_TYPE_SNS_FEED_AREA_OPEN_2 = 6;
    public const int SNS_FEED_TYPE_SNS_FEED_AREA_OPEN_3 = 7;
    public const int SNS_FEED_TYPE_SNS_FEED_AREA_OPEN_ALL = 8;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_C = 9;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_UC = 10;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_R = 11;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_SR = 12;
    public const int SNS_FEED_TYPE_SNS_FEED_SEIZI_LAND = 13;
    public const int SNS_FEED_TYPE_SNS_FEED_GET_COMANDER = 14;
    public const int SNS_FEED_TYPE_SNS_FEED_FIND_RUIN = 15;
    public const int SNS_FEED_TYPE_SNS_FEED_CLEAR_RUIN = 16;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_SKILL_C = 17;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_SKILL_UC = 18;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_SKILL_R = 19;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_COMBINE_SKILL_SR = 20;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_SKILL_GET_SR = 21;
    public const int SNS_FEED_TYPE_SNS_FEED_MONSTER_SKILL_GET_SR_FAIL = 22;
    public const int SNS_FEED_TYPE_SNS_FEED_AUCTION_GET = 23;
    public const int SNS_FEED_TYPE_SNS_FEED_BUILD_ROAD = 24;
    public const int SNS_FEED_TYPE_SNS_FEED_BUILD_IDO = 25;
    public const int SNS_FEED_TYPE_SNS_FEED_LV_MAX_TILE = 26;
    public const int SNS_FEED_TYPE_SNS_FEED_BUILD_FORTRESS = 27;
    public const int SNS_FEED_TYPE_SNS_FEED_DESTROY_PRISON = 28;
    public const int SNS_FEED_TYPE_SNS_FEED_DESTROY_LAIR = 29;
    public const int SNS_FEED_TYPE_SNS_FEED_LV_UP_MONSTER = 30;
    public const int SNS_FEED_TYPE_SNS_FEED_GET_COMANDER_R = 31;
    public const int SNS_FEED_TYPE_SNS_FEED_GET_COMANDER_SR = 32;
    public const int SNS_FEED_TYPE_SNS_FEED_LV_UP_COMANDER = 33;
    /// <summary>
    /// Shop discount kinds 0 to 3 with SHOP_DISCOUNT_TYPE_MAX 4, and gacha discount kinds 0 to 2.
    /// </summary>
    public const int SHOP_DISCOUNT_TYPE_NONE = 0;
    public const int SHOP_DISCOUNT_TYPE_NOVICE = 1;
    public const int SHOP_DISCOUNT_TYPE_SALE = 2;
    public const int SHOP_DISCOUNT_TYPE_PREMIUM = 3;
    public const int SHOP_DISCOUNT_TYPE_MAX = 4;
    public const int GACHA_DISCOUNT_TYPE_NONE = 0;
    public const int GACHA_DISCOUNT_TYPE_FIRSTTIME = 1;
    public const int GACHA_DISCOUNT_TYPE_DAILY = 2;
    /// <summary>
    /// Indexes of server-side basic flags, 0 to 15.
    /// </summary>
    public const int BASIC_FLAG_RAID_EVENT = 0;
    public const int BASIC_FLAG_JOB_CHANGE = 1;
    public const int BASIC_FLAG_CHAT = 2;
    public const int BASIC_FLAG_EXP_BONUS_JOB_ID = 3;
    public const int BASIC_FLAG_EXP_BONUS_RATE = 4;
    public const int BASIC_FLAG_RAID_ID = 5;
    public const int BASIC_FLAG_ARENA_OPEN = 6;
    public const int BASIC_FLAG_ARENA_DUEL_OPEN = 7;
    public const int BASIC_FLAG_PEACEFUL_WORLD = 8;
    public const int BASIC_FLAG_PREPARATION_MODE = 9;
    public const int BASIC_FLAG_COUNTER_SKILL_TYPE = 10;
    public const int BASIC_FLAG_CEASE_FIRE = 11;
    public const int BASIC_FLAG_AROUSAL_MODE = 12;
    public const int BASIC_FLAG_DEBRIS_ARENA_OPEN = 13;
    public const int BASIC_FLAG_RAID_ARENA_OPEN = 14;
    public const int BASIC_FLAG_ARENA_GM_UNIT = 15;
    /// <summary>
    /// Scheduled batch task IDs, 0 to 13.
    /// </summary>
    public const int BATCHTASK_ARENA_REMAIN_RESET = 0;
    public const int BATCHTASK_ARENA_RAID_REMAIN_RESET = 1;
    public const int BATCHTASK_ARENA_EXAM_REMAIN_RESET = 2;
    public const int BATCHTASK_ARENA_RAID_CLEAN = 3;
    public const int BATCHTASK_ARENA_RANK_SORT = 4;
    public const int BATCHTASK_RAID_ARENA_RANK_SORT = 5;
    public const int BATCHTASK_ARENA_DEBRIS_REMAIN_RESET = 6;
    public const int BATCHTASK_COMMON_ARENA_REMAIN_RESET = 7;
    public const int BATCHTASK_RANK_ARENA_RANK_SORT = 8;
    public const int BATCHTASK_RANK_ARENA_TOTAL_RANK_SORT = 9;
    public const int BATCHTASK_RANK_ARENA_RESET = 10;
    public const int BATCHTASK_RANK_ARENA_IN_INTERVAL = 11;
    public const int BATCHTASK_RANK_ARENA_OUT_INTERVAL = 12;
    public const int BATCHTASK_RANK_ARENA_EXEC_INTERVAL = 13;
    /// <summary>
    /// Arena codes: battle state 0 or 1, relative rank 0 to 2, and ARENA_DUEL 0 versus ARENA_EXAM
    /// 1.
    /// </summary>
    public const int ARENA_BATTLE_OK = 0;
    public const int ARENA_BATTLE_WIN = 1;
    public const int ARENA_RANK_KAKUSHITA = 0;
    public const int ARENA_RANK_DOUKAKU = 1;
    public const int ARENA_RANK_KAKUUE = 2;
    public const int ARENA_DUEL = 0;
    public const int ARENA_EXAM = 1;
    /// <summary>
    /// Arena grouping limits: 20 groups and a highest rank ID of 4.
    /// </summary>
    public const int MAX_GROUP_NUM = 20;
    public const int MAX_RANK_ID = 4;
    /// <summary>
    /// Duel modes. These are not contiguous: 0 to 2, then RANK at 10, then EXAM 98, DEBRIS 99 and
    /// RAID 100. A range check cannot assume the values are adjacent.
    /// </summary>
    public const int ARENA_DUEL_NORMAL = 0;
    public const int ARENA_DUEL_REGULATION = 1;
    public const int ARENA_DUEL_FREE = 2;
    public const int ARENA_DUEL_EXAM = 98;
    public const int ARENA_DUEL_DEBRIS = 99;
    public const int ARENA_DUEL_RAID = 100;
    public const int ARENA_DUEL_RANK = 10;
    /// <summary>
    /// Exam categories 0 to 3, with ARENA_EXAM_CATEGORY_MAX 4. The hundreds digit of the exam IDs
    /// below is category + 1, and FIELDMAP_ARENA_EXAM_*_Y is -99980 minus the category.
    /// </summary>
    public const int ARENA_EXAM_CATEGORY_LAND = 0;
    public const int ARENA_EXAM_CATEGORY_TOWER = 1;
    public const int ARENA_EXAM_CATEGORY_AUTH = 2;
    public const int ARENA_EXAM_CATEGORY_EXTRA = 3;
    public const int ARENA_EXAM_CATEGORY_MAX = 4;
    /// <summary>
    /// Arena history cap of 20, and the NPC choice for an exam: 0 fixed or 1 random.
    /// </summary>
    public const int ARENA_HISTORY_MAX = 20;
    public const int ARENA_EXAM_NPC_KOTEI = 0;
    public const int ARENA_EXAM_NPC_RANDOM = 1;
    /// <summary>
    /// Debris arena status codes, private 0 or alliance 1, and raid 0 or debris 1.
    /// </summary>
    public const int DEBRIS_ARENA_STATUS_ARENA_TYPE_PRIVATE = 0;
    public const int DEBRIS_ARENA_STATUS_ARENA_TYPE_ALLIANCE = 1;
    public const int DEBRIS_ARENA_STATUS_RAID_TYPE_RAID = 0;
    public const int DEBRIS_ARENA_STATUS_RAID_TYPE_DEBRIS = 1;
    /// <summary>
    /// Exam ranks 0 to 17. For the K ranks the value is 10 - n, so 9K is 1 and 1K is 9. For the D
    /// ranks it is 9 + n, so 1D is 10 and 8D is 17. Lower values are the K end of the scale.
    /// </summary>
    public const int ARENA_EXAM_RANK_10K = 0;
    public const int ARENA_EXAM_RANK_9K = 1;
    public const int ARENA_EXAM_RANK_8K = 2;
    public const int ARENA_EXAM_RANK_7K = 3;
    public const int ARENA_EXAM_RANK_6K = 4;
    public const int ARENA_EXAM_RANK_5K = 5;
    public const int ARENA_EXAM_RANK_4K = 6;
    public const int ARENA_EXAM_RANK_3K = 7;
    public const int ARENA_EXAM_RANK_2K = 8;
    public const int ARENA_EXAM_RANK_1K = 9;
    public const int ARENA_EXAM_RANK_1D = 10;
    public const int ARENA_EXAM_RANK_2D = 11;
    public const int ARENA_EXAM_RANK_3D = 12;
    public const int ARENA_EXAM_RANK_4D = 13;
    public const int ARENA_EXAM_RANK_5D = 14;
    public const int ARENA_EXAM_RANK_6D = 15;
    public const int ARENA_EXAM_RANK_7D = 16;
    public const int ARENA_EXAM_RANK_8D = 17;
    /// <summary>
    /// Exam IDs with the category in the hundreds digit: LAND 101 to 109, TOWER 201 to 209, AUTH
    /// 301 to 317, EXTRA 401 to 408. Each AUTH ID is 300 plus the matching ARENA_EXAM_RANK_* value,
    /// so AUTH_1D is 300 + 10 = 310.
    /// </summary>
    public const int ARENA_EXAM_LAND_LV1 = 101;
    public const int ARENA_EXAM_LAND_LV2 = 102;
    public const int ARENA_EXAM_LAND_LV3 = 103;
    public const int ARENA_EXAM_LAND_LV4 = 104;
    public const int ARENA_EXAM_LAND_LV5 = 105;
    public const int ARENA_EXAM_LAND_LV6 = 106;
    public const int ARENA_EXAM_LAND_LV7 = 107;
    public const int ARENA_EXAM_LAND_LV8 = 108;
    public const int ARENA_EXAM_LAND_LV9 = 109;
    public const int ARENA_EXAM_TOWER_LV1 = 201;
    public const int ARENA_EXAM_TOWER_LV2 = 202;
    public const int ARENA_EXAM_TOWER_LV3 = 203;
    public const int ARENA_EXAM_TOWER_LV4 = 204;
    public const int ARENA_EXAM_TOWER_LV5 = 205;
    public const int ARENA_EXAM_TOWER_LV6 = 206;
    public const int ARENA_EXAM_TOWER_LV7 = 207;
    public const int ARENA_EXAM_TOWER_LV8 = 208;
    public const int ARENA_EXAM_TOWER_LV9 = 209;
    public const int ARENA_EXAM_AUTH_9K = 301;
    public const int ARENA_EXAM_AUTH_8K = 302;
    public const int ARENA_EXAM_AUTH_7K = 303;
    public const int ARENA_EXAM_AUTH_6K = 304;
    public const int ARENA_EXAM_AUTH_5K = 305;
    public const int ARENA_EXAM_AUTH_4K = 306;
    public const int ARENA_EXAM_AUTH_3K = 307;
    public const int ARENA_EXAM_AUTH_2K = 308;
    public const int ARENA_EXAM_AUTH_1K = 309;
    public const int ARENA_EXAM_AUTH_1D = 310;
    public const int ARENA_EXAM_AUTH_2D = 311;
    public const int ARENA_EXAM_AUTH_3D = 312;
    public const int ARENA_EXAM_AUTH_4D = 313;
    public const int ARENA_EXAM_AUTH_5D = 314;
    public const int ARENA_EXAM_AUTH_6D = 315;
    public const int ARENA_EXAM_AUTH_7D = 316;
    public const int ARENA_EXAM_AUTH_8D = 317;
    public const int ARENA_EXAM_EXTRA_1 = 401;
    public const int ARENA_EXAM_EXTRA_2 = 402;
    public const int ARENA_EXAM_EXTRA_3 = 403;
    public const int ARENA_EXAM_EXTRA_4 = 404;
    public const int ARENA_EXAM_EXTRA_5 = 405;
    public const int ARENA_EXAM_EXTRA_6 = 406;
    public const int ARENA_EXAM_EXTRA_7 = 407;
    public const int ARENA_EXAM_EXTRA_8 = 408;
    /// <summary>
    /// Exam icon indexes 0 to 22, with ARENA_EXAM_ICON_MAX 23. LAND1 to LAND9 take 0 to 8 and
    /// TOWER1 to TOWER7 take 9 to 15, so only seven tower icons exist against nine tower exam
    /// levels. The three DUMMY entries at 20 to 22 hold places.
    /// </summary>
    public const int ARENA_EXAM_ICON_LAND1 = 0;
    public const int ARENA_EXAM_ICON_LAND2 = 1;
    public const int ARENA_EXAM_ICON_LAND3 = 2;
    public const int ARENA_EXAM_ICON_LAND4 = 3;
    public const int ARENA_EXAM_ICON_LAND5 = 4;
    public const int ARENA_EXAM_ICON_LAND6 = 5;
    public const int ARENA_EXAM_ICON_LAND7 = 6;
    public const int ARENA_EXAM_ICON_LAND8 = 7;
    public const int ARENA_EXAM_ICON_LAND9 = 8;
    public const int ARENA_EXAM_ICON_TOWER1 = 9;
    public const int ARENA_EXAM_ICON_TOWER2 = 10;
    public const int ARENA_EXAM_ICON_TOWER3 = 11;
    public const int ARENA_EXAM_ICON_TOWER4 = 12;
    public const int ARENA_EXAM_ICON_TOWER5 = 13;
    public const int ARENA_EXAM_ICON_TOWER6 = 14;
    public const int ARENA_EXAM_ICON_TOWER7 = 15;
    public const int ARENA_EXAM_ICON_DEBRIS = 16;
    public const int ARENA_EXAM_ICON_QUESTION = 17;
    public const int ARENA_EXAM_ICON_FAMITSU = 18;
    public const int ARENA_EXAM_ICON_DENGEKI = 19;
    public const int ARENA_EXAM_ICON_DUMMY3 = 20;
    public const int ARENA_EXAM_ICON_DUMMY4 = 21;
    public const int ARENA_EXAM_ICON_DUMMY5 = 22;
    public const int ARENA_EXAM_ICON_MAX = 23;
    /// <summary>
    /// Arena prize kinds. The negative codes -3 to -1 are fixed and win prizes, and the
    /// non-negative ones are participation 0 and winning streak 1.
    /// </summary>
    public const int ARENA_PRIZE_TYPE_GM_FIX = -3;
    public const int ARENA_PRIZE_TYPE_GM_WIN = -2;
    public const int ARENA_PRIZE_TYPE_WIN = -1;
    public const int ARENA_PRIZE_TYPE_PARTICIPATION = 0;
    public const int ARENA_PRIZE_TYPE_WINNING_STREAK = 1;
    /// <summary>
    /// How a regulation entry applies: 0 disable, 1 enable, 2 require.
    /// </summary>
    public const int ARENA_REGULATION_KIND_DISABLE = 0;
    public const int ARENA_REGULATION_KIND_ENABLE = 1;
    public const int ARENA_REGULATION_KIND_REQUIRE = 2;
    /// <summary>
    /// Push notification kinds 0 to 3 with PUSH_TYPE_MAX 4, broadcast audiences 0 to 3, and
    /// dormancy periods 0 to 3 with PUSH_DORMANT_PERIOD_MAX 4, in increasing length.
    /// </summary>
    public const int PUSH_TYPE_ATTACK_WARNING = 0;
    public const int PUSH_TYPE_FULL_RESOURCES = 1;
    public const int PUSH_TYPE_NOT_LOGIN = 2;
    public const int PUSH_TYPE_DEBRIS_RAID_DISCOVERY = 3;
    public const int PUSH_TYPE_MAX = 4;
    public const int PUSH_ALL_TYPE_ALL_KCID = 0;
    public const int PUSH_ALL_TYPE_DORMANT_KCID = 1;
    public const int PUSH_ALL_TYPE_ANY_KCID = 2;
    public const int PUSH_ALL_TYPE_WORLD_USER = 3;
    public const int PUSH_DORMANT_PERIOD_MONTH_OVER = 0;
    public const int PUSH_DORMANT_PERIOD_THREE_MONTHS_OVER = 1;
    public const int PUSH_DORMANT_PERIOD_SIX_MONTHS_OVER = 2;
    public const int PUSH_DORMANT_PERIOD_ONE_YEAR_OVER = 3;
    public const int PUSH_DORMANT_PERIOD_MAX = 4;
    /// <summary>
    /// Epilogue outcomes 0 to 2. The maximum number of integration commanders that can be employed
    /// is 9.
    /// </summary>
    public const int EPILOGUE_TYPE_FAILURE = 0;
    public const int EPILOGUE_TYPE_SUCCESS = 1;
    public const int EPILOGUE_TYPE_GREAT_SUCCESS = 2;
    public const int INTEGRATION_COMMANDER_EMPLOY_MAX_NUM = 9;
    /// <summary>
    /// Reload targets for base data, 0 to 10. BASE_DATA_RELOAD_MAX (11) is the count, so a
    /// per-target flag array needs 11 slots.
    /// </summary>
    public const int BASE_DATA_RELOAD_RES_CODE = 0;
    public const int BASE_DATA_RELOAD_MESSAGE = 1;
    public const int BASE_DATA_RELOAD_MONSTER = 2;
    public const int BASE_DATA_RELOAD_GACHA = 3;
    public const int BASE_DATA_RELOAD_BONUS_CODE = 4;
    public const int BASE_DATA_RELOAD_SHOP_ITEM = 5;
    public const int BASE_DATA_RELOAD_SHOP_DISCOUNT = 6;
    public const int BASE_DATA_RELOAD_WORLD_DATA = 7;
    public const int BASE_DATA_RELOAD_COMMANDER = 8;
    public const int BASE_DATA_RELOAD_CLIENT_ASSET_DATA = 9;
    public const int BASE_DATA_RELOAD_ILLEGAL_IP = 10;
    public const int BASE_DATA_RELOAD_MAX = 11;
    /// <summary>
    /// Alliance update causes 0 to 15. The MASTER_ forms (11 to 15) repeat JOIN 2, INVITE 3, LEAVE
    /// 4, BREAKWAY 6 and OCCUPY_LEADER_CASTLE 9. BREAKWAY is spelled as it stands.
    /// </summary>
    public const int ALLIANCE_UPDATE_CAUSE_LOGIN = 0;
    public const int ALLIANCE_UPDATE_CAUSE_REGIST_USER = 1;
    public const int ALLIANCE_UPDATE_CAUSE_JOIN = 2;
    public const int ALLIANCE_UPDATE_CAUSE_INVITE = 3;
    public const int ALLIANCE_UPDATE_CAUSE_LEAVE = 4;
    public const int ALLIANCE_UPDATE_CAUSE_BANISH = 5;
    public const int ALLIANCE_UPDATE_CAUSE_BREAKWAY = 6;
    public const int ALLIANCE_UPDATE_CAUSE_OCCUPY_CASTLE = 7;
    public const int ALLIANCE_UPDATE_CAUSE_ADMIT = 8;
    public const int ALLIANCE_UPDATE_CAUSE_OCCUPY_LEADER_CASTLE = 9;
    public const int ALLIANCE_UPDATE_CAUSE_SLAVE_RELEASE = 10;
    public const int ALLIANCE_UPDATE_CAUSE_MASTER_JOIN = 11;
    public const int ALLIANCE_UPDATE_CAUSE_MASTER_INVITE = 12;
    public const int ALLIANCE_UPDATE_CAUSE_MASTER_LEAVE = 13;
    public const int ALLIANCE_UPDATE_CAUSE_MASTER_BREAKWAY = 14;
    public const int ALLIANCE_UPDATE_CAUSE_MASTER_OCCUPY_LEADER_CASTLE = 15;
    /// <summary>
    /// World-end present kinds 0 to 8.
    /// </summary>
    public const int WORLD_FINISH_PRESENT_TYPE_DEBRIS_ALL_COMPLETE = 0;
    public const int WORLD_FINISH_PRESENT_TYPE_DEBRIS = 1;
    public const int WORLD_FINISH_PRESENT_TYPE_ALLIANCE_RANKING = 2;
    public const int WORLD_FINISH_PRESENT_TYPE_TOWER_COUNT = 3;
    public const int WORLD_FINISH_PRESENT_TYPE_INTEGRATION = 4;
    public const int WORLD_FINISH_PRESENT_TYPE_USER_RANKING = 5;
    public const int WORLD_FINISH_PRESENT_TYPE_ATTACK_RANKING = 6;
    public const int WORLD_FINISH_PRESENT_TYPE_DEFENSE_RANKING = 7;
    public const int WORLD_FINISH_PRESENT_TYPE_ARENA = 8;
    /// <summary>
    /// Subtypes for the world-end presents. Each list starts again at 0 and ends with OTHER, whose
    /// value equals the number of lettered tiers before it: alliance ranking A to C gives OTHER 3,
    /// user ranking A to K gives 11, and attack ranking A to G gives 7. A subtype value means
    /// something only together with its present kind.
    /// </summary>
    public const int WORLD_FINISH_SUBTYPE_ALLIANCE_RANKING_A = 0;
    public const int WORLD_FINISH_SUBTYPE_ALLIANCE_RANKING_B = 1;
    public const int WORLD_FINISH_SUBTYPE_ALLIANCE_RANKING_C = 2;
    public const int WORLD_FINISH_SUBTYPE_ALLIANCE_RANKING_OTHER = 3;
    public const int WORLD_FINISH_SUBTYPE_TOWER_COUNT_A = 0;
    public const int WORLD_FINISH_SUBTYPE_TOWER_COUNT_B = 1;
    public const int WORLD_FINISH_SUBTYPE_TOWER_COUNT_C = 2;
    public const int WORLD_FINISH_SUBTYPE_TOWER_COUNT_OTHER = 3;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_A = 0;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_B = 1;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_C = 2;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_D = 3;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_E = 4;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_F = 5;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_G = 6;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_H = 7;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_I = 8;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_J = 9;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_K = 10;
    public const int WORLD_FINISH_SUBTYPE_USER_RANKING_OTHER = 11;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_A = 0;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_B = 1;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_C = 2;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_D = 3;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_E = 4;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_F = 5;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_G = 6;
    public const int WORLD_FINISH_SUBTYPE_ATTACK_RANKING_OTHER = 7;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_A = 0;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_B = 1;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_C = 2;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_D = 3;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_E = 4;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_F = 5;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_G = 6;
    public const int WORLD_FINISH_SUBTYPE_DEFENSE_RANKING_OTHER = 7;
    public const int WORLD_FINISH_SUBTYPE_ARENA_A = 0;
    public const int WORLD_FINISH_SUBTYPE_ARENA_B = 1;
    public const int WORLD_FINISH_SUBTYPE_ARENA_C = 2;
    public const int WORLD_FINISH_SUBTYPE_ARENA_OTHER = 3;
    /// <summary>
    /// Menu icon IDs, numbered from 1 to 20 with no 0 entry.
    /// </summary>
    public const int ICON_ID_CITY = 1;
    public const int ICON_ID_MAP = 2;
    public const int ICON_ID_UNIT = 3;
    public const int ICON_ID_DUNGEON = 4;
    public const int ICON_ID_NEWS = 5;
    public const int ICON_ID_PACK = 6;
    public const int ICON_ID_SHOP = 7;
    public const int ICON_ID_REPORT = 8;
    public const int ICON_ID_MAIL = 9;
    public const int ICON_ID_ARENA = 10;
    public const int ICON_ID_PROFILE = 11;
    public const int ICON_ID_RANKING = 12;
    public const int ICON_ID_ALLIANCE = 13;
    public const int ICON_ID_PRESENT = 14;
    public const int ICON_ID_CHAT = 15;
    public const int ICON_ID_AUCTION = 16;
    public const int ICON_ID_MYPAGE = 17;
    public const int ICON_ID_MAGNAPEDIA = 18;
    public const int ICON_ID_HELP = 19;
    public const int ICON_ID_TITLE = 20;
    /// <summary>
    /// Nation feature modes: 0 disabled, 1 enabled and changeable, 2 enabled but fixed.
    /// </summary>
    public const int NATION_FUNCTION_TYPE_DISABLE = 0;
    public const int NATION_FUNCTION_TYPE_ENABLE_CHAGE = 1;
    public const int NATION_FUNCTION_TYPE_ENABLE_NOT_CHAGE = 2;
    /// <summary>
    /// Inheritance deletion scope 0 to 2. Codes 1 and 2 both keep CP bonuses, and 2 also restricts
    /// the deletion to season worlds.
    /// </summary>
    public const int INHERIT_DELETE_TYPE_ALL = 0;
    public const int INHERIT_DELETE_TYPE_EXCLUDE_CPBONUS = 1;
    public const int INHERIT_DELETE_TYPE_SEASON_WORLD_EXCLUDE_CPBONUS = 2;
    /// <summary>
    /// War summary views: 0 situation, 1 slaves, 2 debris.
    /// </summary>
    public const int WAR_SUMMARY_TYPE_SITUATION = 0;
    public const int WAR_SUMMARY_TYPE_SLAVE = 1;
    public const int WAR_SUMMARY_TYPE_DEBRIS = 2;
}
