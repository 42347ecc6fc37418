/// <summary>
/// 物品！同样的物品会显示在一起，请注意！
/// </summary>
public class Item : DataObject
{
    /// <summary>
    /// Identical items are grouped together, so count is the stack size.
    /// </summary>
    public Item()
        : base()
    {
    }
    /// <summary>
    /// 数量
    /// </summary>
    public int count
    {
        get;
        set;
    }

    /// <summary>
    /// Set from the data. This class does not read it.
    /// </summary>
    public int change
    {
        get;
        set;
    }
}
