/// <summary>
/// 英雄
/// </summary>
public class Hero : DataObject
{
    /// <summary>
    /// Field values come from the remote data.
    /// </summary>
    public Hero()
        : base()
    {
    }
    /// <summary>
    /// 英雄等级
    /// </summary>
    public double level { get; set; }

    /// <summary>
    /// 英雄配置信息
    /// </summary>
    public HeroConfig config { get; set; }

    /// <summary>
    /// 英雄当前碎片数量
    /// </summary>
    public int soulStoneNumber { get; set; }

    /// <summary>
    /// 突破该英雄所需碎片数量
    /// </summary>
    public int sSNForBreakThrough { get; set; }

    //附属机甲
    public Mech mech { get; set; }

    /// <summary>
    /// 英雄被动战斗天赋，可能有多个作用效果
    /// </summary>
    public Effect[] effectList { get; set; }

    /// <summary>
    /// 英雄状态/任务(1在城内/2外驻守/3战斗中/4采集中...)
    /// </summary>
    public int status { get; set; }
    /// <summary>
    /// 可组装次数限制
    /// </summary>
    public int assembleLimit { get; set; }
    /// <summary>
    /// 已经组装次数，如果为0表示没有附着机甲
    /// </summary>
    public int assembleTimes { get; set; }
    /// <summary>
    /// 是否处于战斗状态 因为英雄的状态 还包括派往殖民地 驻防 等状态
    /// 0 出战 1不出战
    /// </summary>
    public bool inBattle { get; set; }
    public Skill[] skillList {get;set;}
}
