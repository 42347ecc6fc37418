/// <summary>
/// Requirement identifying a campaign by label and block index, plus enterable and difficulty
/// values.
/// </summary>
public class CampaignGoalReq : BaseRequirement {
	public CampaignGoalReq() {
	}
  public string cpgLabel {
    get;
    set;
  }

  public int cpgBlockIndex {
    get;
    set;
  }

  public bool enterable {
    get;
    set;
  }

  public int difficulty {
    get;
    set;
  }
}
