/// <summary>
/// Quality tiers from 0 to 7, ordered lowest to highest, so a numeric comparison also compares
/// quality.
/// </summary>
public enum PrefixType
{
    POOR = 0, //差
    ORDINARY = 1, //普通
    HIGH = 2, //质量优
    EXCELLENT = 3, //优秀
    RARE = 4, //稀有
    PERFECT = 5, //珍品
    EPOPEE = 6, //史诗
    MYTHOLOGY = 7, //神话
}
