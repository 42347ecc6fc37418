/// <summary>
/// Effect settings: affected attribute code, initial value and work type, without logic.
/// </summary>
public class EffectConfig : BaseConfig {

  public EffectConfig() {
  }

  public int affectedAttribute { get; set; }
  public double initValue { get; set; }
  public int workType { get; set; }
}
