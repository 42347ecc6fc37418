//恒星争霸
public class BurningExpedition : DataObject {
  public int lastPass {
    get;
    set;
  }
  public int lastTakePrize {
    get;
    set;
  }
  /// <summary>
  /// opponInfos and gottenPrizeLabels are kept as raw strings; nothing in this class parses them.
  /// </summary>
  public string opponInfos {
    get;
    set;
  }
  public int restResettingTimes {
    get;
    set;
  }
  public string gottenPrizeLabels {
    get;
    set;
  }
  public BattleTeam curOpponBattleTeam 
  {
    get;
    set;
  }
}
