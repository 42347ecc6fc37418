using UnityEngine;

/// <summary>
/// 机甲
/// </summary>
public class Mech : DataObject
{
    //更改与策划协商，保持机体显示着上次创建的样子
    public float _bvAttackRange{get;set;}
    
    public Mech():base(){}
	/// <summary>
	/// 战斗数值，内部包含配置信息，技能，被动等战斗其他信息
	/// </summary>
	public BattleData battleData { get; set; }
	/// <summary>
	/// 附着的英雄，若为Null则代表此机甲为未分配英雄，英雄的barrack指向所分配的机体。
	/// </summary>
	public Hero hero { get; set; }

	/// <summary>
	/// 附带的英雄，walk阶段以及credit阶段均没有英雄
	/// </summary>
	public string heroPrefab { get; set; }

	/// <summary>
	/// Set from the data, alongside the hero prefab.
	/// </summary>
	public int heroColor { get; set; }

	/// <summary>
	/// 附着配件
	/// </summary>
	public Accessory[] accessoryList { get; set; }

	/// <summary>
	/// 机体当前等级(程度) 
	/// </summary>
	public int level { get; set; }

	/// <summary>
	/// 主体资源 
	/// </summary>
	public string mainBodyPrefab { get; set; }

	/// <summary>
	/// 机体颜色 
	/// </summary>
	public int color { get; set; }

	/// <summary>
	/// 机体强化等级（ABCD ...） 
	/// </summary>
	public int strengthen { get; set; }

	/// <summary>
	/// 机体最大生命值上线（耐久度上限）
	/// </summary>
	public float maxHp { get; set; }

	/// <summary>
	/// 剩余生命值(耐久度) 
	/// </summary>
	public float restHp { get; set; }

	/// <summary>
	/// 战斗力（);提供综合属性比较 
	/// </summary>
	public int fightingCapacity  { get ; set ; }

	/// <summary>
	/// 配件插槽状态0空闲 1正在配备 2等待组装 
	/// </summary>
	public string accPosStatusArr { get; set; }

	/// <summary>
	/// 武器水晶状态0不需要 1等待配备 2已配备 
	/// </summary>
	public string accReqPrefabs { get; set; }
	
	/// <summary>
	/// 机甲拥有的技能列表
	/// </summary>
	public Skill[] skillList { get; set; }
	
	/// <summary>
	/// 机体进化可能需要需求(进化材料，机体等级等) 
	/// </summary>
	public BaseRequirement[] evoluteReqList { get; set; }
	
	/// <summary>
	/// 是否可进化 
	/// </summary>
	public bool evoluteAble { get; set; }
	
	/// <summary>
	/// Order matters: the casts used with this enum take WHITE as 0.
	/// </summary>
	public enum MechFrameColor{WHITE, GREEN, BLUE, PURPLE, ORENGE, RED};

	/// <summary>
	/// mechType codes of the command ship (5) and the super mech (6).
	/// </summary>
	public enum MechTypeEnum{COMMAND = 5, SUPPORT = 6};

	//是否是指挥舰
	public bool isCommandShip(){
		//5指挥舰
		return mechType == 5;
	}
	
	/// <summary>
	/// mechType code 6 marks a super mech.
	/// </summary>
	public bool isSuperMech(){
		//6超级机体
		return mechType == 6;
	}
	/// <summary>
	/// 机体世代 
	/// </summary>
	public int generation { get; set; }
	
	public int mechType { get; set; }
	
	public string name { get; set; }
	
	public int totalCapacity { get; set; }
	
	public int totalWeight { get; set; }
	
	public bool assembleAble { get; set; }
	
	public int model { get; set; }
	
	public int plus { get; set; }
	
	public int nextColor { get; set; }
	
	public int nextPlus { get; set; }
	
	public BattleData nextEvoluteBattleData { get; set; }
	
	/// <summary>
	/// 获取带进化编号的mainBodyPrefab
	/// 默认的initial 9的进化编号为0 
	/// </summary>
	/// <returns>The main body prefab with generation.</returns>
	public string getMainBodyPrefabWithGeneration(){
		if(generation == 0){
			return mainBodyPrefab;
		}else{
			return mainBodyPrefab+"_"+generation;
		}
	}
	/// <summary>
	/// 得到机体的主体数值
	/// </summary>
	/// <returns>The main body data.</returns>
	public BattleData getMainBodyData(){
		// Returns null when there is no main-body accessory.
		Accessory mainBody = getMainBody();
		if(mainBody != null){
			return mainBody.battleData;
		}
		return null;				
	}
	
	/// <summary>
	/// 得到主体配件
	/// </summary>
	/// <returns>The main body.</returns>
	public Accessory getMainBody(){
		// Returns the first accessory whose type is MAIN_BODY. Every accessory in the list needs a
		// config.
		if(accessoryList != null){
			foreach(Accessory acc in accessoryList){	
				if(acc.config.type == (int)Accessory.AccessoryType.MAIN_BODY){
					return acc;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Builds the name, then the roman-numeral model, then "-letter" when strengthen is above 0,
	/// then " +n" when plus is above 0. The whole string is then wrapped in colour tags.
	/// </summary>
	public string getColorName(){
		string colorName = this.name + StringConstants.getModelToRoman(this.model);
		if(this.strengthen > 0){
			colorName += "-" + StringConstants.getStrengthenToABC(this.strengthen);
		}
		if(this.plus > 0){
			colorName += " +" + this.plus;
		}
		colorName = StringConstants.getMechNameColor(this.color) + colorName+ "[-]";
		return colorName;
	}
}
