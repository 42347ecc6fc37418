/// <summary>
/// A requirement that names a tech through its TechConfig.
/// </summary>
public class TechReq : BaseRequirement
{
	public TechReq()
	{
	}

	public TechConfig techConfig { get; set; }
}
