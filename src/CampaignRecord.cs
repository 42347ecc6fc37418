/*
 * Records one battle report: both players, held as objects and as flat names, ids, levels and
 * alliances. It also holds the outcome, plundered amounts, cup and score changes, and replay data.
 * isWin is the only derived member and is read from the result code.
 */
#region 战斗战报
public class CampaignRecord : DataObject {
	/// <summary>
	/// These Player objects and the flat attacker/defencer fields are set separately; nothing here
	/// keeps them in step.
	/// </summary>
	public Player attacker {get;set;}
	public Player defencer {get;set;}
  public string attackerName {
    get;
    set;
  }
  public double attackerId {
    get;
    set;
  }
  public string attackerAllianceName {
    get;
    set;
  }
  public int attackerLevel {
    get;
    set;
  }
  public double defencerId {
    get;
    set;
  }
  public string defencerName {
    get;
    set;
  }
  public string defencerAllianceName {
    get;
    set;
  }
  public int defencerLevel {
    get;
    set;
  }
  public double createDate {
    get;
    set;
  }
  /// 0-默认状态，战斗未发生，或未取得战果
  /// 1-攻击方胜利
  /// 2-攻击方失败
  /// 3-平局
  public int result {
    get;
    set;
  }
  public string battleOrderXml {
    get;
    set;
  }
  /// <summary>
  /// Result 0 and 2 give false, as does any code other than 1 or 3.
  /// </summary>
  public bool isWin{
    get{
      // Draws (3) count as wins here.
      return result == 1 || result == 3;
    }
  }
  public int robbedGas {
    get;
    set;
  }
  public int robbedCrystal {
    get;
    set;
  }
  public int attackerCup {
    get;
    set;
  }
  public int defencerCup {
    get;
    set;
  }
  public int robbedCup {
    get;
    set;
  }
  public bool revengeAble {
    get;
    set;
  }
  public Campaign campaign {
    get;
    set;
  }

  public int campaignRank {
    get;
    set;
  }
  public float startPointX {
    get;
    set;
  }
  public float startPointY {
    get;
    set;
  }
  public float startPointZ {
    get;
    set;
  }

  public int attackerSeat {
    get;
    set;
  }
  public int defencerSeat {
    get;
    set;
  }
  public int attackerScoreIncrease {
    get;
    set;
  }
  public int defencerScoreIncrease {
    get;
    set;
  }
  public int attackerMorale {
    get;
    set;
  }
  public int defencerMorale {
    get;
    set;
  }
  /// <summary>
  /// clearWaves and battleDamagePercent start at zero and are plain fields, not properties.
  /// </summary>
  public int clearWaves = 0;
  public float battleDamagePercent = 0;
	
	public string resourceInfoString = string.Empty;
	public string yuanZhengMechInfoStr = string.Empty;
	public string yuanZhengOppoInfoStr= "{}";
	public LootResult lootResult;
  public string bbsInfo;
}
#endregion
