/*
 * Carries one campaign's settings and progress, and derives its status, type and feature flags
 * from the raw fields. campaignStatus reads score and enterable, campaignType casts the stored
 * int, and the helpers below test that type. startPoint and startRotate assemble vectors from the
 * separate float components, which are the only settable form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Campaign : DataObject {
  public int buildSoldierLimit;
  public int replayFrames = 0;
  public List<BattleOrderReplay> battleOrderList;
	
	#region get/set
	public string label {
    get;
    set;
	}
	public string preCampaign {
    get;
    set;
  }
	public int campaignBlockIndex {
		get;
    set;
	}
  public string sceneName {
    get;
    set;
  }
  public BattleTeam[] battleTeamList {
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
  public float startRotationX {
    get;
    set;
  }
  public float startRotationY {
    get;
    set;
  }
  public float startRotationZ {
    get;
    set;
  }
  public float timeLimit {
    get; 
    set;
  }
  public int type {
    get; 
    set;
  }
  public bool enterable {
    get; 
    set;
  }
  public int score {
    get;
    set;
  }
  public int maxScore {
    get;
    set;
  }
  public string iconPrefab {
    get;
    set;
  }
  public float iconPositionX {
    get;
    set;
  }
  public float iconPositionY {
    get;
    set;
  }
  public float iconPositionZ {
    get;
    set;
  }
  public string templeteName {
    get;
    set;
  }
  public string description {
    get;
    set;
  }
  public int staminaCost {
    get;
    set;
  }
  public int rushLimit {
    get;
    set;
  }
  public int rushTimes {
    get;
    set;
  }
  public int recoverPrice {
    get;
    set;
  }
  public int startMoney {
    get;
    set;
  }
  public int levelLowerLimit {
    get;
    set;
  }
  public string scenarioXml {
    get;
    set;
  }
  public int startIndex {
    get;
    set;
  }
  public String randomSeries {
    get;
    set;
  }
  public LootTable lootTable {
    get;
    set;
  }
  public String setting {
    get;
    set;
  }
  public string contentXml {
    get;
    set;
  }
  public int difficulty {
    get;
    set;
  }
  public bool sweepAble {
    get;
    set;
  }
  public int recoverLimit {
    get;
    set;
  }
  public int recoverTimes {
    get;
    set;
  }
	
	/// <summary>
	/// Any positive score means PASS even when enterable is false; otherwise enterable picks ALLOW
	/// or DISABLE, so score 0 with enterable false gives DISABLE.
	/// </summary>
	public CampaignStatus campaignStatus {
		get {
			if (score <= 0){
				if (enterable) {
					return CampaignStatus.ALLOW;
				} else {
					return CampaignStatus.DISABLE;
				}
			} else {
				return CampaignStatus.PASS;
			}
		}
	}
	
	public CampaignType campaignType {
		get {
			// A plain cast, so an int with no matching CampaignType member still yields that
			// value.
			return (CampaignType)type;
		}
	}
  public bool resourceRelated {
    get{
      return campaignType == CampaignType.PVP_PLUNDER;
    }
  }

  public bool isZergAtk() {
    // The type test runs first, so label is read only for NORMAL campaigns and must be non-null
    // for them; the substring match is case-sensitive.
    return campaignType == CampaignType.NORMAL && label.Contains("ZERG_ATK");
  }
  public bool shipSkillEnabled() {
    return  campaignType == CampaignType.NORMAL || 
    campaignType == CampaignType.PVP_PLUNDER ||
    campaignType == CampaignType.PLANET_REBEL;
  }
	#endregion
	#region utilities
  /// <summary>
  /// A new vector is built on each read; there is no setter, so callers change startPointX/Y/Z
  /// instead.
  /// </summary>
  public Vector3 startPoint {
    get {
      return new Vector3(startPointX, startPointY, startPointZ);
    }
  }
  public Vector3 startRotate {
    get {
      return new Vector3(startRotationX, startRotationY, startRotationZ);
    }
  }
	#endregion
}
