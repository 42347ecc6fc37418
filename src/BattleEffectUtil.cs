/*
 * Computes a unit's attack and defence after timed battle effects, and spreads the command-ship
 * tech effect to units around a source. Each getter looks up a fixed list of effect types in the
 * unit's effect dictionary and skips entries that are missing or not currently available. It
 * applies the one additive bonus first, then multiplies by each remaining value in turn. The
 * COMMANDSHIP_TECH_3 effect created by addCommandShipTech3 is read by both getters, so its single
 * value scales attack and defence alike.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleEffectUtil {
	/// <summary>
	/// Gives a COMMANDSHIP_TECH_3 effect carrying Attackdefense as its value to every unit the
	/// battle manager's range query returns around the source, except the source itself. The query
	/// passes NONE as the category and BOTH as the attack type. The default radius of 9999 takes in
	/// any unit within that distance, and the default duration is 0.05.
	/// </summary>
	public static void addCommandShipTech3 (BattleUnitServlet source, float Attackdefense, float duration = 0.05f, float radius = 9999f) {
		List<BattleUnitServlet> hitableUnitList = BattleManager.getInstance().getUnitsInRange(source.getTeamFaction(),
		                                                                                                 source.getPosition(),
		                                                                                                 radius,
			UnitCatagory.NONE,
		                                                                                                 AttackType.BOTH);
		
		foreach (BattleUnitServlet targetServlet in hitableUnitList) {
			if (targetServlet == source) {
				continue;
			}

			targetServlet.addBattleEffect (BattleEffect.getEffectByType(targetServlet.transform.position, Attackdefense, duration, BattleEffectType.COMMANDSHIP_TECH_3));
		}
	}

	/// <summary>
	/// The additive ZHANGUSKILL2 bonus is applied before all multipliers, so they scale it. With
	/// base 100, a bonus of 20 and a PRECISION_GUIDE value of 1.5, the result is (100 + 20) * 1.5 =
	/// 180, not 100 * 1.5 + 20 = 170. A multiplier of 1 leaves the value unchanged, and an empty
	/// dictionary returns basicAttack as is.
	/// </summary>
	public static float getEffectedAttackBasic (float basicAttack, Dictionary<BattleEffectType, BattleEffect> effectList) {
		float attack = basicAttack;
		BattleEffect effectItem;
		
		if (effectList.TryGetValue(BattleEffectType.ZHANGUSKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack += effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.PRECISION_GUIDE, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.WEAK, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.ATK_UP_XIANQUZHE_SKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.COMMANDSHIP_TECH_3, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.HEIGUAFUSKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.ATK_UP_NVSHEN_SKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.SHANDIANSKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.ATK_UP_HUANYING_SKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.ATK_UP_LIEQUAN_SKILL0, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.ATK_UP_HUANYING_SKILL0, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.ATK_UP_HAIDAO_SKILL0, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.ATK_UP_ZUIE_SKILL0, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.TUJIUSKILL1, out effectItem)) {
			if (effectItem.isAvailable()) {
				attack *= effectItem.value;
			}
		}
		
		return attack;
	}
	
	/// <summary>
	/// Follows the attack getter's pattern with ZHANGUSKILL1 as the additive term. TUJIUSKILL1 and
	/// COMMANDSHIP_TECH_3 appear in both lists, so one such effect changes attack and defence by
	/// the same factor.
	/// </summary>
	public static float getEffectedDefendBasic (float basicDefend, Dictionary<BattleEffectType, BattleEffect> effectList) {
		float defend = basicDefend;
		BattleEffect effectItem;
		
		if (effectList.TryGetValue(BattleEffectType.ZHANGUSKILL1, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend += effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.COMMANDSHIP_TECH_3, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.DEF_UP_JIANCHIHU_SKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.DEF_UP_SISHEN_SKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.LIULANGZHESKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.DEF_UP_SHUSHI_SKILL1, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.GUANGHUISKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}
		
		if (effectList.TryGetValue(BattleEffectType.FENGBAOSKILL2, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}

		if (effectList.TryGetValue(BattleEffectType.TUJIUSKILL1, out effectItem)) {
			if (effectItem.isAvailable()) {
				defend *= effectItem.value;
			}
		}
		
		return defend;
	}
}
