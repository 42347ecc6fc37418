/// <summary>
/// A requirement type that adds nothing to BaseRequirement beyond its own type.
/// </summary>
public class TimeReq : BaseRequirement
{
	public TimeReq()
	{
	}
}
