//竞技场数据
public class DuelTowerData : DataObject {
  public int winTotal {
    get;
    set;
  }
  public int seat {
    get;
    set;
  }
  public int ranking {
    get;
    set;
  }
  /// <summary>
  /// challengeTimes and challengeLimit are independent values; this class neither compares nor
  /// clamps them.
  /// </summary>
  public int challengeTimes {
    get;
    set;
  }
  public int challengeLimit {
    get;
    set;
  }
  public int priceOfNextChallengeChance {
    get;
    set;
  }
  public int recoverCD {
    get;
    set;
  }
  public int priceOfEraseRecoverCD {
    get;
    set;
  }
  public CampaignRecord[] campaignRecordList {
    get;
    set;
  }
  /// <summary>
  /// lootSetting is kept as a raw string and is not parsed here.
  /// </summary>
  public string lootSetting {
    get;
    set;
  }
  public int nextSeat {
    get;
    set;
  }
  public int tokenReward {
    get;
    set;
  }
}
