/*
 * Carries one battle order: its kind, the soldier, hero, skill processor, target unit or point it
 * refers to, a cancel flag and a selection mode.
 */
using UnityEngine;

public class BattleOrder
{
	// 类型
	public int type;
	// 召唤 type is TYPE_BUY_SOLDIER
	public BattleSoldier battleSoldier;
	// 英雄
	public BattleMechServlet battleHeroSprite;
	// 类型
	public static readonly int TYPE_BUY_SOLDIER = 0;
	
	public static readonly int TYPE_CAST_SKILL = 1;
	public static readonly int TYPE_LOCK_TARGET = 2;
	public static readonly int TYPE_CAST_SHIP_SKILL = 3;
	
	public ProcesserBase skillProcesser;
	
	public bool orderCanceled;
	
	public BattleUnitServlet target;
	
	// position
	public Vector2 targetPoint;
	
	/// <summary>
	/// SELECT_TYPE_SINGLE_TARGET is 0, so a new order selects a single target until set otherwise.
	/// </summary>
	public int selectType;
	
	public static readonly int SELECT_TYPE_SCOPE = 1;
	public static readonly int SELECT_TYPE_NONE = 2;
	public static readonly int SELECT_TYPE_SINGLE_TARGET = 0;
}
