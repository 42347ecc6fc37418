/*
 * Battle-side unit types: mech parts, buildings, mechs, ship skills and soldiers. A mech finds its
 * main body among its parts by type for its prefab, stats and arena offset. Mechs and soldiers
 * read delayed-entry rules from the XML in bornSettings through Mono's SecurityParser: area, time,
 * position and count. The copy helpers create new part and soldier objects rather than sharing the
 * old ones.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;
using UnityEngine;

public class BattleAccessory:BattleUnit{

	/// <summary>
	/// Not copied by copyData.
	/// </summary>
	public BattleUnitServlet parent;

	public int type{get;set;}
	public int position{get;set;}
	/// <summary>
	/// A direct cast of the stored int type.
	/// </summary>
	public AccessoryType accessoryType{
		get{
			return (AccessoryType)type;
		}
	}

	public int stand{get;set;}

	/// <summary>
	/// After the base copy, only type, position and stand are copied; parent stays as it was.
	/// </summary>
	public void copyData(BattleAccessory baseAcc){
		base.copyData (baseAcc);
		this.type = baseAcc.type;
		this.position = baseAcc.position;
		this.stand = baseAcc.stand;
	}
}

public class BattleBuilding:BattleUnit{
	public int resource{get;set;}//资源值
	
	public int resourcePlunderAble{get;set;}//资源掠夺量
	
	public int resourceType{get;set;}
	public int level{get;set;}
	public double buildingId{get;set;}//建筑的巨大ID	

	public bool isObstacle{get;set;}//仅用于显示的格挡标识

	/// <summary>
	/// Returns resourceType cast to ResourceType.
	/// </summary>
	public ResourceType getResourceAmountOfType(){
		return (ResourceType)resourceType;
	}

	/// <summary>
	/// Needs both a plunderable amount above 0 and a fuel or ingot type. For example, a fuel
	/// building with resourcePlunderAble 0 is not a resource building.
	/// </summary>
	public bool isResourceBuilding{
		get{
			return resourcePlunderAble > 0 && 
				(resourceType == (int)ResourceType.VEHICLE_FUEL || resourceType == (int)ResourceType.INGOT);
		}
	}

	public int status{set;get;}
	public int sizeX{get;set;}
	public int sizeY{get;set;}
	public int sizeZ{get;set;}

	public int betaShieldWidth{get;set;}

	/// <summary>
	/// Checks resource first, then DEFEND when the attack group is attackable, and OTHER otherwise.
	/// This reads battleData for any building that is not a resource building. The setter ignores
	/// its value.
	/// </summary>
	public BuildingCategory buildingCategory{
		get{
			if(isResourceBuilding){
				return BuildingCategory.RESOURCE;
			}else if(battleData.m_attr_attack._attackable){
				return BuildingCategory.DEFEND;
			}else{
				return BuildingCategory.OTHER;
			}
		}
		set{}
	}
}

public class BattleHero: BattleUnit{

}


public class BattleMech:BattleUnit{

	/// <summary>
	/// Joins the name and the Roman form of model, then the strengthen letter if strengthen is
	/// above 0, then " +plus" if plus is above 0. It wraps the result in the StringConstants color
	/// tag and a closing "[-]". For example, plus 2 and strengthen 0 give name, Roman model, then "
	/// +2".
	/// </summary>
	public string getColorName(){
		string n = this.name + StringConstants.getModelToRoman(model);
		if (strengthen > 0) {
			n += "-" + StringConstants.getStrengthenToABC(strengthen);
		}
		if (plus > 0) {
			n += " +" + plus;
		}
		n = StringConstants.getMechNameColor(color) + n + "[-]";
		return n;
	}

	/// <summary>
	/// A separate table from the StringConstants one used by getColorName. Any color outside 1 to 4
	/// keeps "[ffffff]".
	/// </summary>
	public string getMechNameColor(){
		string colorLabel = "[ffffff]";
		
		switch (this.color) {
		case 0:
			break;
		case 1:
			colorLabel = "[00ff00]";
			break;
		case 2:
			colorLabel = "[00ffff]";
			break;
		case 3:
			colorLabel = "[ef0fef]";
			break;
		case 4:
			colorLabel = "[ef7f00]";
			break;
		}
		return colorLabel;
	}

	public string name{get;set;}
	public int model{get;set;}
	public int plus{get;set;}

	public BattleAccessory[] battleAccessoryList{get;set;}

	/// <summary>
	/// Added as a "_n" suffix by getMainBodyPrefabWithGeneration when it is above 0.
	/// </summary>
	public int generation{get;set;}//mesh/prefab的版本
	public float maxHp{get;set;}
	public int level{get;set;}
	public int strengthen{get;set;}
	public int color{get;set;}
	public string bornSettings { get; set; }

	public Skill[] skillList{get;set;}

	/// <summary>
	/// For example, prefab "X" with generation 2 gives "X_2", and generation 0 gives "X".
	/// </summary>
	public string getMainBodyPrefabWithGeneration(){
		if(generation>0){
			return getMainBodyPrefab() + "_" + generation;
		}else{
			return getMainBodyPrefab ();
		}
	}

	/// <summary>
	/// When prefab is empty, it takes the first part of type NORMAL and stores that part's prefab,
	/// so later calls skip the search. If no part matches, it logs and returns empty without
	/// storing anything. A null part list throws here.
	/// </summary>
	public string getMainBodyPrefab(){
		if (prefab == null || prefab == string.Empty) {
			foreach(BattleAccessory acc in battleAccessoryList){
				if(acc.accessoryType == AccessoryType.NORMAL){
					prefab=acc.prefab;
					return acc.prefab;
				}
			}
			Debug.Log("main body of mech is not found");
			return string.Empty;
		} else {
			return prefab;
		}
	}

	/// <summary>
	/// Returns the first NORMAL part's data, or null after logging when there is none.
	/// </summary>
	public BattleData getMainBodyData(){
		foreach(BattleAccessory acc in battleAccessoryList){
			if(acc.accessoryType == AccessoryType.NORMAL){
				return acc.battleData;
			}
		}
		Debug.Log("main body of mech is not found");
		return null;
	}

	/// <summary>
	/// Uses the first NORMAL part. The three listed prefabs get attack range plus 8, so range 12
	/// gives 20. "Titan" gets a fixed 27, and any other prefab gets its attack range. A mech with
	/// no main body gets 10.
	/// </summary>
	public float getArenaOffset() {
		float killRadius = 8;
        foreach (BattleAccessory acc in battleAccessoryList) {
            if (acc.accessoryType == AccessoryType.NORMAL) {
				if(acc.prefab=="Zuie" || acc.prefab=="Aoding" || acc.prefab=="Xianquzhe"){
					return acc.battleData.m_attr_attack._bvAttackRange + killRadius;
				}else if(acc.prefab=="Titan"){
					return killRadius + 19f;
				}else{
					return acc.battleData.m_attr_attack._bvAttackRange;
				}
            }
        }
		return 10;
	}

	public double mechId { get; set; }

	//在synthesis chart里，如果改战甲有position=-1的配件，则返回这个配件的数据
	//否则返回躯干的数据
	public override BattleData getData(int index = 0){
		// Any index other than 0 takes the part search, and a null part list falls back to the
		// mech's own data.
		if (index == 0) {
			return this.battleData;
		}
		if (this.battleAccessoryList != null) {
			foreach(BattleAccessory acc in this.battleAccessoryList){
				if(acc.position == -1){
					return acc.battleData; 
				}
			}
		}
		return this.battleData;
	}

	/// <summary>
	/// Returns false when there is no bornSettings. Otherwise it parses the XML root, runs
	/// initForDelayEnter first and then lets the attributes override the fields. Area must be read
	/// before time, because the time branch checks limitArea. For example, area "0,0,10,5" with
	/// time "3" gives a born area of (0,0,10,5), conditionBornTime 3 and bornTime 999999. Without
	/// an area, bornTime is 3 and conditionBornTime is 0.
	/// </summary>
	public bool initMechForDelay() {
		if (bornSettings == null) {
			return false;
		}
		SecurityParser parser = new SecurityParser();
		parser.LoadXml(this.bornSettings);
		SecurityElement ele = parser.ToXml();
		this.initForDelayEnter ();
		string area = ele.Attribute ("area");
		if (area != null) {
			string[] bourder = area.Split (',');
			if (bourder.Length >= 4) {
				float x = float.Parse (bourder [0]);
				float y = float.Parse (bourder [1]);
				float w = float.Parse (bourder [2]);
				float h = float.Parse (bourder [3]);
				this.bornArea = new Rect (x, y, w, h);
				this.limitArea = true;
			}
		}

		string time = ele.Attribute ("time");
		if (time != null) {
			if (this.limitArea) {
				this.conditionBornTime = float.Parse (time);
				this.bornTime = 999999;
			} else {
				this.conditionBornTime = 0;
				this.bornTime = float.Parse (time);
			}
		}

		// "x,z" sets only positionX and positionZ, so Y keeps its value.
		string position = ele.Attribute ("position");
		if(position != null){
			string[] xz = position.Split(',');
			if(xz.Length >= 2){
				float x = float.Parse(xz[0]);
				float z = float.Parse(xz[1]);
				this.positionX = x;
				this.positionZ = z;
			}
		}
		return true;
	}
	

	/// <summary>
	/// Builds new part objects through BattleAccessory.copyData, so the copy shares no part
	/// instances with baseMech. This throws if baseMech has a null part list.
	/// </summary>
	public void copyData(BattleMech baseMech){
		base.copyData (baseMech);
		this.generation = baseMech.generation;
		this.maxHp = baseMech.maxHp;
		this.level = baseMech.level;
		this.strengthen = baseMech.strengthen;
		this.color = baseMech.color;
		this.battleAccessoryList = new BattleAccessory[baseMech.battleAccessoryList.Length];
		for(int i=0;i<baseMech.battleAccessoryList.Length;i+=1){
			BattleAccessory ba = baseMech.battleAccessoryList[i];
			BattleAccessory newBA = new BattleAccessory();
			newBA.copyData(ba);
			battleAccessoryList[i] = newBA;
		}
	}

}

/// <summary>
/// A ship skill whose setting string is parsed into arguments and a display label.
/// </summary>
public class BattleShipSkill:DataObject{
	public int type { get;set;}
	public int times { get;set;}
	public float	cd;
	public string skillLabel;

	private Dictionary<string, string> skillArgs;

	//获取scribe中设置的attr ex : UVChange:4 , seed:6
	public string getSkillAttr(string attrName) {
		string result;
		if (skillArgs!=null && skillArgs.TryGetValue(attrName, out result)) {
			return result;
		}
		return string.Empty;
	}

	/// <summary>
	/// Splits on ',' where _skillName uses ';'; for example, "name:Nuke,seed:6". A null value is
	/// ignored. An empty string throws because its single item has no ':'. A repeated key throws
	/// ArgumentException.
	/// </summary>
	public string setting {
		get {return skillLabel;}
		set {
			if (value == null) {
				return;
			}
			skillArgs = new Dictionary<string, string>();
			string[] deli = value.Split(new char[] { ',' });
			foreach (var item in deli) {
				string[] sp = item.Split(new char[] { ':' });
				skillArgs.Add(sp[0], sp[1]);
				if (sp[0] == "name") {
					skillLabel = sp[1];
				}
			}
		}
	}

}

public class BattleSoldier:BattleUnit{
	public string teamLabel = string.Empty;

	public int buildPrice { get; set; }
	public int buildCount { get; set; }
	public string bornSettings{get;set;}

	/// <summary>
	/// Sets up the new soldier with the prefab, wave, a copy of the effects array whose elements
	/// are shared, and battle data from CloneData. Fields not set here, such as teamLabel, keep
	/// their defaults. A null effects array or null battleData throws.
	/// </summary>
	public BattleSoldier createSoldierTWithPos(Vector3 pos) {
		BattleSoldier bs = new BattleSoldier ();
		bs.positionX = pos.x;
		bs.positionY = pos.y;
		bs.positionZ = pos.z;
		// The source rotation is copied only when it is not zero.
		if (this.unitRotation != Vector3.zero) {
			bs.rotationX = this.rotationX;
			bs.rotationY = this.rotationY;
			bs.rotationZ = this.rotationZ;
		}
		bs.prefab = this.prefab;
		bs.wave = this.wave;
		bs.effects = (Effect[])this.effects.Clone ();
		bs.battleData = this.battleData.CloneData ();
		return bs;
	}

	//解析第二次进入的数据
	public BattleSoldier[] addSoldierDelay(Vector3 startPos){
		// Returns null when no settings exist. A "setting" attribute takes precedence; otherwise
		// each child element becomes one soldier.
		if (bornSettings == null || bornSettings == string.Empty) {
			return null;
		}
		SecurityParser parser = new SecurityParser();
		parser.LoadXml(bornSettings);
		SecurityElement ele = parser.ToXml();
		string str = ele.Attribute ("setting");
		if (str != null) {
			string instr = ele.Attribute ("setting");
			// Each "time:count" item gives one soldier. For example, "5:3,10:2" gives one soldier
			// with bornTime 5 and count 3, and another with bornTime 10 and count 2.
			string[] setting = instr.Split (',');
			BattleSoldier[] sodliers = new BattleSoldier[setting.Length];
			for (int r = 0; r < setting.Length; r++) {
				string t = setting [r];
				string[] result = t.Split (':');
				float time = float.Parse (result [0]);
				int count = int.Parse (result [1]);
				BattleSoldier bs = createSoldierTWithPos (startPos);
				bs.initForDelayEnter ();
				bs.bornTime = time;
				bs.buildCount = count;
				sodliers [r] = bs;
			}
			return sodliers;
		}
		List<BattleSoldier> newSLD = new List<BattleSoldier> ();
		foreach (SecurityElement ele2 in ele.Children) {
			BattleSoldier bs = createSoldierTWithPos (startPos);
			bs.initForDelayEnter ();
			string area = ele2.Attribute ("area");
			if (area != null) {
				string[] bourder = area.Split (',');
				if (bourder.Length >= 4) {
					float x = float.Parse (bourder [0]);
					float y = float.Parse (bourder [1]);
					float w = float.Parse (bourder [2]);
					float h = float.Parse (bourder [3]);
					bs.bornArea = new Rect (x, y, w, h);
					bs.limitArea = true;
				}
			}
			// A wave above 0 makes the time conditional, just as an area does.
			if (this.wave > 0) {
				bs.limitWave = true;
			}
			// Runs after area and wave are known. If either limit is set, the time becomes
			// conditionBornTime and bornTime becomes 999999. Otherwise the time is the plain
			// bornTime.
			string time = ele2.Attribute ("time");
			if (time != null) {
				if (bs.limitArea || bs.limitWave) {
					bs.conditionBornTime = float.Parse (time);
					bs.bornTime = 999999;
				} else {
					bs.conditionBornTime = 0;
					bs.bornTime = float.Parse (time);
				}
			}
			
			string position = ele2.Attribute ("position");
			if (position != null) {
				string[] xz = position.Split (',');
				if (xz.Length >= 2) {
					float x = float.Parse (xz [0]);
					float z = float.Parse (xz [1]);
					bs.positionX = x;
					bs.positionZ = z;
				}
			}
			// Without a count attribute, buildCount keeps whatever the earlier setup left.
			string cnt = ele2.Attribute ("count");
			if (cnt != null) {
				bs.buildCount = int.Parse (cnt);
			}

			newSLD.Add (bs);
		}
		return newSLD.ToArray ();
	}

	public bool isDelay(){
		// && binds tighter than ||, so a soldier counts as delayed when bornSettings is non-empty
		// or its wave is above 0.
		if(this.bornSettings != null && this.bornSettings!= string.Empty || this.wave > 0){
			return true;
		}else{
			return false;
		}
	}
}
