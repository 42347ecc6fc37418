/// <summary>
/// SUPPLY_STORE is -1, which keeps the other stores numbered from 0 to 9.
/// </summary>
public enum StoreType
{
    SUPPLY_STORE = -1, //退役商店
    DUEL_TOWER_STORE = 0, //决斗塔商店
    ARENA_STORE = DUEL_TOWER_STORE,
    ALLIANCE_STORE = 1, //军团商店
    BURNING_EXPEDITION_STORE = 2, //燃烧远征商店
    PLUNDER_STORE = 3, //掠夺商店
    SECRET_STORE = 4, //神秘商店
    TIMING_STORE = 5, //定时商店
    VIP_STORE = 6, //VIP商店
    BLUE_PRINT_EXCHANGE_STORE = 7, //机甲图纸兑换商店
    ACCESSORY_EXCHANGE_STORE = 8, //配件兑换商店
    STAR_WAR_STORE = 9 // 星际战争商店

}
