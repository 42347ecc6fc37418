/// <summary>
/// 武将碎片配置信息 
/// </summary>
public class SoulStoneConfig : BaseConfig
{
    /// <summary>
    /// Static shard settings that link to the hero config. color uses the same 1 to 6 scale as
    /// mechs.
    /// </summary>
    public SoulStoneConfig()
        : base()
    {
    }

	/// <summary>
	/// 数值配置所属的英雄等级的配置
	/// </summary>
	public HeroConfig heroConfig { get; set; }

	/// <summary>
	/// 品质，与对应的机体的颜色一致，1白2绿3蓝4紫5橙6红 
	/// </summary>
	public int color { get; set; }

	/// <summary>
	/// 掉落场景：(1)指挥中心(2)巨大库房(3)科技库房
	/// </summary>
	public string lootScene { get; set; }

	/// <summary>
	/// 掉落的战役，(确认不再用了，没引用) 
	/// </summary>
	public Campaign[] lootCpgList { get; set; }

	/// <summary>
	/// 碎片的预制体 
	/// </summary>
	public string heroPrefab { get; set; }
	
}
