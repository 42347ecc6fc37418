/*
 * Describes a building type: footprint sizes, build limits, upgrade chain and UI text parsed from
 * its description. The advancedAbleList setter links each upgrade target back to this config.
 * isCanBuild decides from the amount cap and the building-level requirements.
 */
using System;
using UnityEngine;

public class BuildingConfig : BattleUnitConfig {
	private BuildingConfig[] _advancedAbleList;
  public BuildingConfig previousBuildingConfig;
  public BuildingCategory buildingCategory;
  public int index;
  public string shortInfo;
  public string info;
	public BuildingConfig(){
	}

  #region get/set

  public int buildingSizeX { get; set; }
  public int buildingSizeZ { get; set; }
  public int buildingSizeY { get; set; }

  public double createTimeCost {
    get;
    set;
  }

  public bool moveAble {
    get;
    set;
  }
  public bool removeAble {
    get;
    set;
  }
  public int removeCredit {
    get;
    set;
  }

  public int advancedLevelReq {
    get;
    set;
  }

  public BattleData battleData {
    get;
    set;
  }

  public BuildingConfig[] advancedAbleList {
    get {
      return _advancedAbleList;
    }
    set {
      _advancedAbleList = value;
      // Each listed config gets previousBuildingConfig set to this, so the chain can be walked
      // backward from any upgrade.
      foreach (BuildingConfig bc in value) {
        bc.previousBuildingConfig = this;
      }
    }
  }

  public bool hasDefenceMech {
    get;
    set;
  }

  public int levelLimit {
    get;
    set;
  }

  public int currentAmount {
    get;
    set;
  }

  public int maxAmount {
    get;
    set;
  }

	public override void setDescription(string description){
		base.setDescription(description);
    // Tags are comma-separated key:value pairs, e.g. "category:2,index:5"; unknown keys are
    // ignored and int.Parse throws on a non-numeric category or index.
    string[] tags = description.Split(',');
    foreach (var tag in tags) {
      string[] nameValue = tag.Split(':');
      if (nameValue[0] == "category") {
        buildingCategory = (BuildingCategory)int.Parse(nameValue[1]);
      } else if (nameValue[0] == "index") {
        index = int.Parse(nameValue[1]);
      } else if (nameValue[0] == "info") {
        info = nameValue[1];
      } else if (nameValue[0] == "shortInfo") {
        shortInfo = nameValue[1];
      }
    }
	}
  public int controlCenterLevelForMore {
    get;
    set;
  }
  public int resourceType {
    get;
    set;
  }

  #endregion


  /// <summary>
  /// Returns false once currentAmount reaches maxAmount, or when any BuildingLevelReq in the
  /// inherited requirementList has value above currentValue; other requirement types do not block.
  /// With maxAmount 2 and currentAmount 2 it returns false.
  /// </summary>
  public bool isCanBuild(){
    bool allow = true;
    if (currentAmount < maxAmount) {
    } else {
      allow = false;
    }
    for (int i = 0; i < requirementList.Length; ++i) {
      BaseRequirement req = requirementList[i];
      if (req is BuildingLevelReq && req.value > req.currentValue) {
        allow = false;
      }
    }
		return allow;
	}

}
