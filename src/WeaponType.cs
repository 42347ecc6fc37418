/// <summary>
/// BULLET is 0, so the default value is the ordinary bullet.
/// </summary>
public enum WeaponType
{
    BULLET = 0, //子弹
    EXPLOTION = 1, //爆炸	(必杀技能使用)
    GAS = 2, //迷雾	(持续杀伤类型，必杀技能使用)
    BURN = 3, //烧蚀  (只作为动作触发效果使用，和必杀技能密不可分，直接衡量杀伤一个部队)
}
