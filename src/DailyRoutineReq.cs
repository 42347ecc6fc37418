/// <summary>
/// Requirement subtype that adds only a drType code to BaseRequirement.
/// </summary>
public class DailyRoutineReq : BaseRequirement
{
	public DailyRoutineReq ()
	{
	}
  public int drType {
    get;
    set;
  }
}
