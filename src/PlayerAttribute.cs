/// <summary>
/// Values 0 to 23 are explicit and must not be renumbered, because ResourceType copies some of them
/// by cast.
/// </summary>
public enum PlayerAttribute
{
    LEVEL = 0, //玩家等级
    EXP = 1, //玩家经验
    RANK = 2, //军衔
    HONOR = 3, //荣誉值(法拉)
    HONOR_TOTAL = 4, //荣誉值总数(法拉)
    POTENTIAL = 5, //玩家潜力
    MONEY = 6, //钻石(原来钞票money)
    STAMINA = 7, //体力work_point
    VIP_LEVEL = 8, //Vip等级
    CREDIT = 9, //战功(经验)
    MONTH_CARD = 10, //31,  # 白金(原钻石)
    WEEK_CARD = 11, //32,  # 钻石(原白金)
    SWEEP_TICKET = 12, //sweep_ticket # 扫荡券【扫荡券和扫荡次数可以共用】
    CRYSTAL = 13, //晶矿【资源】
    GAS = 14, //氚气【资源】
    DUEL_TOWER_TOKEN = 15, //决斗塔代币【主货币】
    BURNING_EXPEDITION_TOKEN = 16, //燃烧远征代币【主货币】  
    SOLDIER_TECH_POINT = 17, //步兵科技经验【消耗】
    MECH_TECH_POINT = 18, //机甲科技经验【消耗】 
    BUILDING_TECH_POINT = 19, //建筑科技经验【消耗】
    PLUNDER_TOKEN = 20, //掠夺经验
    ALLIANCE_TOKEN = 21, //军团贡献(盟贡)
    PLUNDER_CUP = 22, //掠夺令
    STAR_WAR_TOKEN = 23, //星际战争
    GOLD = CRYSTAL,
    OIL = GAS,
    ACCUMULATE_RECHARGE_AMOUNT = MONEY,

    /// <summary>
    /// Negative values mark extra attribute ids. They count down from -1 so they never overlap the
    /// non-negative ids above.
    /// </summary>
    BATTLE_POINT = -1,
    PLUNDER_TIMES = -2,
    IONCANNON_TIMES = -3,
    MISSIBLEBOMBING_TIMES = -4,
    MASSTREATMENT_TIMES = -5,
    ALL_BLUEPRINT_POINT = -6,
    HIGH_ALL_BLUEPRINT_POINT = -7,
    MECH_PART_POINT = -8,
}
