/*
 * Holds one building's state in a manor: grid position, level, timers, resources and requirement
 * lists. expiredTime turns a stored remaining time into a live countdown against RealTime.time.
 * calPos and calRect map the grid position through the config's sizes. getLevelUpStatus checks the
 * level-up requirements against the manor's command center and player.
 */
using UnityEngine;

/**
 * status
 *
 * SELLING, DESTROYED, BUILDING, UPGRADING, WORKING, PAUSE
 */
public class Building : DataObject {
  private double m_expiredTime;
  private float m_markExpiredTime;
  public Manor manor;
	
  public Building() {
  }

  public Player player {
    get;
    set;
  }
  public BuildingConfig config {
    get;
    set;
  }
  public BaseRequirement[] levelUpRequirementList {
    get;
    set;
  }
  public int status {
    get;
    set;
  }
  public double levelUpTimeCost {
    get;
    set;
  }
  public Tech[] techList {
    get;
    set;
  }
  public BaseRequirement[] removeRequirementList {
    get;
    set;
  }
  public int betaShieldWidth {
    get;
    set;
  }
	public double researchingTechId {
		get;
		set;
	}

	public BuildingStatus getBuildingStatus() {
		return (BuildingStatus)status;
	}
	/// <summary>
	/// The getter subtracts the time elapsed since the last set: setting 100 when RealTime.time is
	/// 20 and reading at 50 gives 70; it goes negative after expiry.
	/// </summary>
	public double expiredTime {
		get {
			return m_expiredTime - (RealTime.time - m_markExpiredTime);
		}
    set {
      m_expiredTime = value;
      m_markExpiredTime = RealTime.time;
    }
	}
	public double totalTime { get; set; }
	public int level { get; set; }
	public int x { get; set; }
	public int y { get; set; }
  public BattleData battleData {
    get;
    set;
  }
  public BattleData nextLevelBattleData {
    get;
    set;
  }
  public double accelerateCost { get; set; }

  public int resourceCapacity { get; set; }
  public int resourceProduceSpeed { get; set; }
  public int resourceCapacityNextLevel { get; set; }
  public int resourceProduceSpeedNextLevel { get; set; }
  double _resource;

  public Mech defenceMech {
    get;
    set;
  }

  public double resource { 
    get {
      return this._resource;
    }
    set {
      this._resource = value;
    }
  }

  #region get/set
	public Vector3 calPos() {
    // Centre of the footprint: x 4 with buildingSizeX 3 gives (4 + 1.5) * MANOR_GRID_SIZE; y pairs
    // with buildingSizeZ and becomes the vector's z.
    float fx = (x + config.buildingSizeX / 2.0f) * GameConstants.MANOR_GRID_SIZE;
    float fy = (y + config.buildingSizeZ / 2.0f) * GameConstants.MANOR_GRID_SIZE;
    return new Vector3(fx, 0, fy);
	}

	public Rect calRect() {
    return new Rect(x, y, config.buildingSizeX, config.buildingSizeY);
	}

  #endregion
  public bool isObstacle {
    get;
    set;
  }


  public bool isAbleToResearchTech {
    get;
    set;
  }

  public int energyCost {
    get;
    set;
  }

  public int energySupply {
    get;
    set;
  }

  /// <summary>
  /// 获取建筑升级状态
  /// </summary>
  public BuildingLevelUpStatus getLevelUpStatus() {
    // Starts at DISALLOW, which is returned as is when manor or the list is null. Only a resource
    // PlayerAttributeReq can raise it, and requirement types other than the two checked are
    // skipped.
    BuildingLevelUpStatus status = BuildingLevelUpStatus.DISALLOW;
    if (manor != null && levelUpRequirementList != null) {
      foreach (BaseRequirement req in levelUpRequirementList) {
        if (req is BuildingLevelReq) {
          BuildingLevelReq blReq = req as BuildingLevelReq;
          // An unmet command-center level requirement ends the check at once, whatever resource
          // results came before.
          if (blReq.config as BuildingConfig == manor.commandCenter.config && blReq.value > manor.commandCenter.level) {
            return BuildingLevelUpStatus.DISALLOW;
          }
        } else if (req is PlayerAttributeReq) {
          PlayerAttributeReq paReq = req as PlayerAttributeReq;
          if (paReq.paType == (int)PlayerAttribute.LEVEL) {
            if (manor.player.level < paReq.value) {
              return BuildingLevelUpStatus.DISALLOW;
            }
          } else {
            // Example: gas needs 500 and the player holds 300, then another resource needs 100 and
            // the player holds 200; the result is ALLOW_NO_RES.
            long totalRes = (long)manor.player.getResource((PlayerAttribute)paReq.paType);
            if (totalRes < paReq.value) {
              // A shortfall in any resource requirement keeps the status at ALLOW_NO_RES.
              status = BuildingLevelUpStatus.ALLOW_NO_RES;
            } else if (status != BuildingLevelUpStatus.ALLOW_NO_RES) {
              status = BuildingLevelUpStatus.ALLOW;
            }
          }
        }
      }
    }
    return status;
  }
}
