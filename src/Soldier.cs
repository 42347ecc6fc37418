/// <summary>
/// 兵种
/// </summary>
public class Soldier : DataObject
{
    /// <summary>
    /// Per-player unit state. config is shared and battleData is per unit.
    /// </summary>
    public Soldier()
        : base()
    {
    }
    /// <summary>
    /// 兵种内部战斗数值信息
    /// </summary>
    public BattleData battleData { get; set; }

    /// <summary>
    /// 兵种配置信息
    /// </summary>
    public SoldierConfig config { get; set; }
    /// <summary>
    /// 兵种建造屋研究点科技 
    /// </summary>
    public Tech[] techList { get; set; }

	/// <summary>
	/// 兵种已解锁未解锁 
	/// </summary>
	public bool unlock { get; set; }
}
