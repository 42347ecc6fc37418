/*
 * Per-unit battle stats, split into basic, movement and attack groups plus a damage multiplier.
 * CloneData copies each group with MemberwiseClone. The attack group turns a skill string into
 * key/value arguments. DamageStruct builds the figures for one hit from the attack group and
 * active battle effects, and FlyItemAttrStruct holds the motion settings of a projectile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleData : DataObject {
	/// <summary>
	/// Damage multiplier. It starts at 1 and is carried over by CloneData.
	/// </summary>
	public float damageAdjValue = 1;

	/// <summary>
	/// Creates all three groups, so a new instance never has a null group for CloneData to
	/// dereference.
	/// </summary>
	public BattleData () : base()
	{
		m_attr_basic = new UnitAttributeBasic ();
		m_attr_move = new UnitAttributeMove ();
		m_attr_attack = new UnitAttributeAttack ();
		damageAdjValue = 1;
	}

	public UnitAttributeBasic m_attr_basic { get; set; }
	public UnitAttributeMove m_attr_move { get; set; }
	public UnitAttributeAttack m_attr_attack { get; set; }

	/// <summary>
	/// Each group is a MemberwiseClone, which is a field-by-field copy. A reference field such as
	/// the attack group's skillArgs dictionary is therefore shared with the original until
	/// _skillName is set again on one side. If any group is null, this call throws.
	/// </summary>
	public BattleData CloneData()
	{
		BattleData newData = new BattleData ();
		newData.m_attr_attack = this.m_attr_attack.Clone () as UnitAttributeAttack;
		newData.m_attr_move = this.m_attr_move.Clone () as UnitAttributeMove;
		newData.m_attr_basic = this.m_attr_basic.Clone () as UnitAttributeBasic;
		newData.damageAdjValue = this.damageAdjValue;
		return newData;
	}
}

public class UnitAttributeBasic{
	public float _mpMax { get; set;}
	public float _hpMax { get; set;}
	public float _shieldMax { get; set;}
	public float _shieldRegen { get; set;}
	public float _shieldDefend { get; set;}
	public float _hpRegen { get; set;}
	public float _manaRegen { get; set;}
	public float _initHp { get; set;}
	public float _initMp { get; set;}
	public float _defend { get; set;}
	public UnitDefendType _defendType { get; set;}
	public bool _isFlying { get; set;}
	public float _unitSize { get; set;}
	public float _killMoney { get; set;}
	public UnitBodyType _bodyType { get; set;}

	//add for battle effect
	public float _teamManaReganBonus { get; set; }

	/// <summary>
	/// MemberwiseClone copies every field of this group into a new object.
	/// </summary>
	public UnitAttributeBasic Clone()
	{
		return this.MemberwiseClone () as UnitAttributeBasic;
	}
}

public class UnitAttributeMove{
	public bool _movable { get; set;}
	public float _speedMax { get; set;}
	public float _speedAcceleration { get; set;}
	public float _speedRotate { get; set;}
	public float _repathCDMax { get; set;}
	public float _repathTimer { get; set;}

	public UnitAttributeMove Clone()
	{
		return this.MemberwiseClone () as UnitAttributeMove;
	}
}

public class UnitAttributeAttack{
	public bool _attackable { get; set;}
	public float _bvAttackDamageBasic { get; set;}
	public float _bvAttackBonusVsHeavyArmor { get; set;}
	public float _bvAttackBonusVsMediumArmor { get; set;}
	public float _bvAttackBonusVsLightArmor { get; set;}
	public float _bvAttackCDMax { get; set;}
	/// <summary>
	/// Public backing field of _bvAttackRange; reading or writing either one touches the same
	/// value.
	/// </summary>
	public float _pAttackRange;
	public float _bvAttackRange { 
		get {return _pAttackRange;}
		set { _pAttackRange = value;}
	}
	public float _bvAttackSplashRange { get; set;}
	public float _bvAttackSplashDecay { get; set;}
	public int _attackType { get; set;}
	/// <summary>
	/// Filled only by the _skillName setter and read by getSkillAttr. It stays null until
	/// _skillName is first set.
	/// </summary>
	private Dictionary<string, string> skillArgs;
	
	//用于显示的Label
	private string skillLabel = string.Empty;
	
	/// <summary>
	/// The getter returns only the label, not the string that was set. The setter replaces the
	/// dictionary and splits the value on ';' into key:value pairs. For example,
	/// "name:Laser;seed:6" stores {name: Laser, seed: 6} and makes the label "Laser". A pair
	/// without ':' throws IndexOutOfRangeException, and a repeated key throws ArgumentException.
	/// </summary>
	public string _skillName {
		get {return skillLabel;}
		set {
			skillArgs = new Dictionary<string, string>();
			// A null or empty value leaves the dictionary empty and keeps the previous label.
			if (string.IsNullOrEmpty(value)) {
				return;
			}
			
			string[] deli = value.Split(new char[] { ';' });
			if (deli != null && deli.Length > 0) {
				foreach (var item in deli) {
					string[] sp = item.Split(new char[] { ':' });
					skillArgs.Add(sp[0], sp[1]);
					if (sp[0] == "name") {
						skillLabel = sp[1];
					}
				}
			} else {
				skillLabel = value;
			}
		}
	}
	public float _attackEffDamagePerMaxHP { get; set;}
	
	//获取scribe中设置的attr ex : UVChange:4 , seed:6
	public string getSkillAttr(string attrName) {
		// Returns an empty string when the key is absent or when _skillName was never set.
		string result;
		if (skillArgs != null && skillArgs.TryGetValue(attrName, out result)) {
			return result;
		}
		return string.Empty;
	}

	public UnitAttributeAttack Clone()
	{
		return this.MemberwiseClone () as UnitAttributeAttack;
	}
}

/// <summary>
/// Damage figures for one hit, filled by one of the init methods before use.
/// </summary>
public struct DamageStruct {
	public WeaponType weaponType;
	public float attackBasic;
	public float damageBonusVsHeavyArmor;
	public float damageBonusVsMediumArmor;
	public float damageBonusVsLightArmor;
	public float splashRange;
	public float splashDecay;
	public AttackType attackType;
	public float accurate;
	public float damageRate;
	public bool ignoreShield;
	public bool ignoreDefence;

	/// <summary>
	/// Only the base damage passes through BattleEffectUtil with the effect list. The armor
	/// bonuses, splash and attack type are copied unchanged, accuracy and rate are reset to 1, and
	/// both ignore flags are cleared.
	/// </summary>
	public void initByAttrAttack(UnitAttributeAttack uaa, Dictionary<BattleEffectType, BattleEffect> effectList){
		float basic = uaa._bvAttackDamageBasic;
		attackBasic = BattleEffectUtil.getEffectedAttackBasic (basic, effectList);
		damageBonusVsHeavyArmor = uaa._bvAttackBonusVsHeavyArmor;
		damageBonusVsMediumArmor = uaa._bvAttackBonusVsMediumArmor;
		damageBonusVsLightArmor = uaa._bvAttackBonusVsLightArmor;
		splashRange = uaa._bvAttackSplashRange;
		splashDecay = uaa._bvAttackSplashDecay;
		attackType = (AttackType)uaa._attackType;
		accurate = 1;
		damageRate = 1;
		ignoreShield = false;
		ignoreDefence = false;
	}

	/// <summary>
	/// Plain damage with no armor bonus and no splash, using attack type BOTH.
	/// </summary>
	public void easyInit(float basicDmg){
		attackBasic = basicDmg;
		damageBonusVsHeavyArmor = 0;
		damageBonusVsMediumArmor = 0;
		damageBonusVsLightArmor = 0;
		splashRange = 0;
		splashDecay = 0;
		attackType = AttackType.BOTH;
		accurate = 1;
		damageRate = 1;
		ignoreShield = false;
		ignoreDefence = false;
	}

	/// <summary>
	/// Assigns, rather than sums, the three armor bonuses from uaa; every other field keeps its
	/// current value.
	/// </summary>
	public void addDamageBonus(UnitAttributeAttack uaa){
		damageBonusVsHeavyArmor = uaa._bvAttackBonusVsHeavyArmor;
		damageBonusVsMediumArmor = uaa._bvAttackBonusVsMediumArmor;
		damageBonusVsLightArmor = uaa._bvAttackBonusVsLightArmor;
	}
}

/// <summary>
/// Projectile settings; the rotation fields are non-zero only when the struct is set up through
/// initAsGuidedFlyItem.
/// </summary>
public struct FlyItemAttrStruct {
	public float hitShake;
	public float speed;
	public float accSpeed;
	public float lifeTime;
	public float dist;
	public float startDelay;
	public float destoryDelay;
	public GameObject hitEffect;
	public float rotateSpeed;
	public float rotateSpeedAcc;

	/// <summary>
	/// Zeroes both rotation fields, so a plain projectile gets no turning values.
	/// </summary>
	public void initAsFlyItem(float speed, float accSpeed, float lifeTime, float startDelay, float destoryDelay, GameObject hitEffect, float hitShake = 0){
		this.speed = speed;
		this.accSpeed = accSpeed;
		this.lifeTime = lifeTime;
		this.startDelay = startDelay;
		this.destoryDelay = destoryDelay;
		this.hitEffect = hitEffect;
		this.rotateSpeed = 0;
		this.rotateSpeedAcc = 0;
		this.hitShake = hitShake;
	}

	/// <summary>
	/// Runs the plain init with shake 0, then writes the rotation values and the real hitShake over
	/// it.
	/// </summary>
	public void initAsGuidedFlyItem(float speed, float accSpeed, float lifeTime, float startDelay, float destoryDelay, GameObject hitEffect, float rotateSpeed, float rotateSpeedAcc, float hitShake = 0){
		initAsFlyItem (speed, accSpeed, lifeTime, startDelay, destoryDelay, hitEffect, 0);
		this.rotateSpeed = rotateSpeed;
		this.rotateSpeedAcc = rotateSpeedAcc;
		this.hitShake = hitShake;
	}
}
