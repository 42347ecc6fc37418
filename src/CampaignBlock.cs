/*
 * Groups a block of campaigns with its position, loot table, prize-gotten flag and level limit,
 * all plain properties.
 */
using UnityEngine;

public class CampaignBlock : BaseConfig {
  public CampaignBlock() {
  }
  #region

  public Campaign[] campaignList {
    get;
    set;
  }

  public int position {
    get;
    set;
  }

  public LootTable lootTable {
    get;
    set;
  }

  public bool prizeGotten {
    get;
    set;
  }

  public int levelLimit {
    get;
    set;
  }

  #endregion
}
