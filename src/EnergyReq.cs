/// <summary>
/// Requirement subtype that adds no members to BaseRequirement.
/// </summary>
public class EnergyReq : BaseRequirement
{
  public EnergyReq() {
  }
}
