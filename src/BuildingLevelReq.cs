/// <summary>
/// Building-level requirement whose description names the config, or a generic building label when
/// none is set, along with the required level.
/// </summary>
public class BuildingLevelReq : BaseRequirement {

  public BuildingLevelReq() {
  }

  public BaseConfig config {
  	get;
  	set;
  }

  public override string getDescription() {
    if (config != null) {
      return StringConstants.replace(StringConstants.BUILDING_REQ, config.name, string.Empty + value);
    }
    return StringConstants.replace(StringConstants.BUILDING_REQ, StringConstants.BUILDING_LABEL, string.Empty + value);
  }
}
