/// <summary>
/// GROW is 0, so the default value means a stat-growth technology.
/// </summary>
public enum TechType
{
    GROW = 0, //用来提升机甲自身属性的
    ACTIVATE = 1, //激活装备攻击类型，比如穿甲类型、侦查类型
}
