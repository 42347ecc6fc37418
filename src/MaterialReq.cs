/// <summary>
/// 基础材料需求材料，封装了物料原来包含的信息
/// 例如：物料需求不仅包含需要的物料名字及数量，以及需要额度
/// </summary>
public class MaterialReq : BaseRequirement
{
    public MaterialReq()
        : base()
    {
    }

    /// <summary>
    /// Configuration of the material this requirement asks for.
    /// </summary>
    public MaterialConfig config { get; set; }
}
