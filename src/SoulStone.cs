/// <summary>
/// 武将碎片 
/// </summary>
public class SoulStone : Item
{
    /// <summary>
    /// A hero shard stack. count comes from Item.
    /// </summary>
    public SoulStone()
        : base()
    {
    }
    /// <summary>
    /// 碎片所属玩家
    /// </summary>
    public Player player { get; set; }
    /// <summary>
    /// 碎片对应的武将类别配置信息
    /// </summary>
    public SoulStoneConfig config { get; set; }
}
