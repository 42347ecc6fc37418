/// <summary>
/// Values run from 0 to 8 with no gaps. New entries should take the next free number so existing
/// values keep their meaning.
/// </summary>
public enum MaterialType
{
    BLUEPRINT = 0, //机甲图纸
    CORE = 1, //机甲核心
    FRAGMENT = 2, //机甲碎片
    COMMON = 3, //普通材料
    MECH_HIGH_BLUEPRINT = 4, //含有机甲图纸图纸
    ALL_MECH_BLUEPRINT = 5, //含有机甲图纸图纸
    ALL_MECH_HIGH_BLUEPRINT = 6, //含有机甲高级图纸图纸
    NANUAL = 7, //机甲手册
    FRAGMENT_MECH_HIGH_BLUEPRINT = 8,
}
