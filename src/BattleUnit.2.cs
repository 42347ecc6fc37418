/*
 * Holds one battle unit's spawn settings, transform and battle data, and turns its effect settings
 * into a lookup of named special effects. Assigning either effects or effectSetting rebuilds
 * spEffList through setSpEffList. The Effect array takes precedence over the raw string, and
 * hasSpEffect then answers queries by effect name. copyData clones another unit's prefab and
 * battle data into this one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleUnit : DataObject {
	protected Effect[] _effects;
	protected string _effectSetting;
	public int sortIndex = 0;//对出生逻辑进行排序优先级
	/*** battle units special effect list **/
	public bool spEffectActive = false;
	public bool needDelay = false;
	public bool limitArea = false;
	//rect（0，0，0，0）表示无此限制
	public Rect bornArea = new Rect();
	public bool limitWave = false;
	public int route = 0;
	public float bornTime = 0f;
	public float conditionBornTime = 0f;
	
	public bool isEntering = false;
	//Special definition for each unit including building
	//the key is the effect name, thus multiple special attack can be represented
	public Dictionary<string,Dictionary<string,string>> spEffList = new Dictionary<string,Dictionary<string,string>> ();
	
	public BattleUnit () {
	}
  public BattleUnit(BattleData data) {
    battleData = data;
  }

  public string prefab {
    get;
    set;
  }

  public BattleData battleData 
  {
    get;
    set;
  }

  public float positionX { get; set; }
  public float positionY { get; set; }
  public float positionZ { get; set; }

  public float rotationX { get; set; }
  public float rotationY { get; set; }
  public float rotationZ { get; set; }

	public Effect[] effects { 
		get{
			return _effects;
		}
		set{
			_effects = value;
			// Rebuilding here keeps spEffList in step with the array; assigning null falls back to
			// effectSetting when that string is non-empty.
			setSpEffList();
		}
	}
	public string effectSetting { 
		get{
			return _effectSetting;
		}
		set{
			_effectSetting = value;
			setSpEffList();
		}
	}

	#region battle unit
	public int wave{ get; set; }
	public virtual BattleData getData(int index = 0){
		return battleData;
	}
  #endregion

	#region utilities

	public Vector3 unitPosition {
		get {
			return new Vector3(positionX, positionY, positionZ);
		}
		set {
      positionX = value.x;
      positionY = value.y;
      positionZ = value.z;
		}
	}

  public Vector3 unitRotation {
    get {
      return new Vector3(rotationX, rotationY, rotationZ);
    }
    set {
      rotationX = value.x;
      rotationY = value.y;
      rotationZ = value.z;
    }
  }
	
	/// <summary>
	/// Clears and refills spEffList from each Effect's effectSetting or, with no effects, from
	/// effectSetting split on '|', each part read as key:value pairs separated by ';'. For example
	/// "name:fire;dmg:5|name:ice;slow:2" gives fire → {dmg:5} and ice → {slow:2}.
	/// </summary>
	protected void setSpEffList(){
		if (spEffList == null) {
			spEffList = new Dictionary<string,Dictionary<string, string>>();
		} else {
			spEffList.Clear();
		}
		if(_effects != null){
			foreach(var item in _effects){
				//定义特效效果
				Dictionary<string,string> args = new Dictionary<string, string>();
				string[] properties = item.effectSetting.Split(';');
				foreach (var p in properties) {
					// kvp[1] is read for every piece, so each piece needs a colon; an empty piece
					// such as one left by a trailing ';' fails here.
					string[] kvp = p.Split(':');
					// if the property is not the special label,
					// it will be stored in the current dictionary
					if (kvp[0] == "name") {
						// The same args object is stored, so properties after the name still land
						// in it; an entry with no name key is dropped, and a repeated name makes
						// Dictionary.Add throw.
						spEffList.Add(kvp[1], args);
					} else {
						args.Add(kvp[0], kvp[1]);
					}
				}
			}
		} else if(!string.IsNullOrEmpty(effectSetting)){
			string[] unitEffects = effectSetting.Split('|');
			foreach (var unitEff in unitEffects) {
				//定义特效效果
				Dictionary<string,string> args = new Dictionary<string, string>();
				string[] properties = unitEff.Split(';');
				foreach (var p in properties) {
					string[] kvp = p.Split(':');
					// if the property is not the special label,
					// it will be stored in the current dictionary
					if (kvp[0] == "name") {
						spEffList.Add(kvp[1], args);
					} else {
						args.Add(kvp[0], kvp[1]);
					}
				}
			}
		} else {
			// With neither source set, spEffList is left empty rather than null.
			Debug.Log("unit has no effect");
			return;
		}
	}
	
	public bool hasSpEffect(string effLabel, out Dictionary<string,string> args) {
		return spEffList.TryGetValue(effLabel, out args);
	}
	
	protected void initForDelayEnter() {
		needDelay = true;
		limitArea = false;
		limitWave = false;
		isEntering = false;
		bornTime = 0;
	}
	
	/// <summary>
	/// Only prefab and a clone of battleData are taken; spawn flags, transform and effects stay as
	/// they were, as does battleData when the source has none.
	/// </summary>
	public void copyData(BattleUnit baseUnit) {
		prefab = baseUnit.prefab;
    if (baseUnit.battleData != null) {
			battleData = baseUnit.battleData.CloneData();
		}
	}
  #endregion
}
