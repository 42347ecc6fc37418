/// <summary>
/// Battle unit configuration adding no members to BaseConfig.
/// </summary>
public class BattleUnitConfig : BaseConfig {
  public BattleUnitConfig() {
  }
}
