/// <summary>
/// 商品信息 
/// </summary>
public class Goods : BaseConfig
{
    /// <summary>
    /// Holds amount and sale text on top of the base config fields.
    /// </summary>
    public Goods() : base()
    {
    }

    //商品个数 
    public int amount { get; set; }
	//人民币促销价
	public string saleCN{get; set;}
	//出售标签 半价促销，超划算 
	public string saleLabel{get;set;}
}
