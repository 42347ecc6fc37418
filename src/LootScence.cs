/// <summary>
/// Explicit values must stay fixed, because these numbers are cast to and from int.
/// </summary>
public enum LootScence
{
    CAMPAIGN = 0, //攻略抢夺
    DUEL_TOWER_STORE = 1, //决斗塔商店抢夺
    CHEST = 2, //装备箱抢夺
}
