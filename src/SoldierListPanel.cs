/*
 * Soldier overview screen: Start stretches the background and requests the soldier list. The
 * callback sorts the soldiers by config position, builds one icon per soldier in the grid and
 * shows the details of the first. Clicking an icon reads its soldier and redraws the detail labels
 * and tech icons, reusing the tech icons already in the list.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class SoldierListPanel : PopFVUI {
	
	/**
	 * 士兵列表仓
	 */
	public UIGrid soldierListGrid = null;
	
	/**
	 * 士兵姓名
	 */
	public UILabel soldierName = null;
	
	/**
	 * 士兵头像
	 */
	public UISprite soldierProtrait = null;

	/**
	 * 士兵描述
	 */
	public UILabel description = null;
	
	/**
	 * 士兵攻击力
	 */
	public UILabel attack = null;
	
	/**
	 * 士兵攻击范围
	 */
	public UILabel attackRange = null;
	
	/**
	 * 士兵攻击速度
	 */
	public UILabel attackSpeed = null;
	
	/**
	 * 士兵HP
	 */
	public UILabel HP = null;
	
	/**
	 * 士兵护甲
	 */
	public UILabel armor = null;
	
	/**
	 * 士兵攻击类型
	 */
	public UILabel attackType = null;
	
	public UILabel tipInfo = null;
	
	/**
	 * 士兵科技列表
	 */
	public UIGrid soldierTechList = null;
	
	
	/**
	 * 士兵列表
	 */
	private List<Soldier> soldierList = new List<Soldier>();
	
	void Start()
	{
		UIUtil.extendBg("ArenaBG", true, true);
		SoldierAction.viewSoldierList(viewSoldierListCallBack);
	}
	
	/// <summary>
	/// A null result or an empty list leaves the grid empty and the detail area as it was.
	/// </summary>
	public void viewSoldierListCallBack(Result res){
		if (res != null)
		{
			if(res.objects != null && res.objects.Length > 0)
			{
				for(int i = 0; i < res.objects.Length; i++)
				{
					Soldier soldier = res.objects[i] as Soldier;
					soldierList.Add(soldier);
				}
				// 对士兵进行排序
				soldierList.Sort(compareByPosition);
				for(int i = 0; i < soldierList.Count; i++)
				{
					SimpleSoldierIcon soldierIcon = SimpleSoldierIcon.CreateSoldierIcon(soldierList[i] as Soldier, soldierListGrid.gameObject);
					// 当士兵未被解锁时，则置灰
					if(!soldierList[i].unlock)
					{
						// Locked soldiers are only tinted gray; their icons still get the click
						// handler.
						soldierIcon.GetComponent<UISprite>().color = Color.gray;
					}
					soldierIcon.onClick = viewSoldierInfo;
				}
				soldierListGrid.Reposition();
				// After sorting, index 0 holds the soldier with the lowest position.
				initSoldierInfo(soldierList[0]);
			}
		}
	}
	
	/**
	 * 查看士兵详细信息[面板]
	 */
	public void viewSoldierInfo(GameObject soldierIcon)
	{
		SimpleSoldierIcon ssi = soldierIcon.GetComponent<SimpleSoldierIcon>();
		Soldier soldier = ssi.localSoldier;
		initSoldierInfo(soldier);
	}
	
	/**
	 * 初始化士兵详细信息
	 */
	public void initSoldierInfo(Soldier soldier)
	{
		BattleData battleData = soldier.battleData;
		SoldierConfig soldierConfig = soldier.config;
		soldierProtrait.spriteName = soldierConfig.prefab;
		soldierName.text = soldierConfig.name;
		// Convert.ToInt64 rounds to the nearest whole number with halves to even, so 10.5 shows 10
		// and 11.5 shows 12.
		attack.text = System.Convert.ToInt64(battleData.m_attr_attack._bvAttackDamageBasic).ToString();
		attackRange.text = System.Convert.ToInt64(battleData.m_attr_attack._bvAttackRange).ToString();
		// 换算为每分钟攻击
		if (battleData.m_attr_attack._bvAttackCDMax!=0) {
			// Attacks per minute from the cooldown: 1.5 gives 60/1.5 = 40, and 0.7 gives 85.7
			// after rounding to one decimal; a zero cooldown skips this, and the label keeps its
			// earlier text.
			double atttackFreq=System.Math.Round(60/battleData.m_attr_attack._bvAttackCDMax,1);
			attackSpeed.text=atttackFreq.ToString() +StringConstants._MINUTE;
		}
		
		HP.text = System.Convert.ToInt64(battleData.m_attr_basic._hpMax)+string.Empty;
		armor.text = System.Convert.ToInt64(battleData.m_attr_basic._defend)+string.Empty;
		
		// 根据攻击类型进行赋值
		if(battleData.m_attr_attack._attackType == 1)
		{
			// Types 0, 1 and 2 pick the same index in ATTACK_TYPE_NAME; any other type leaves the
			// label unchanged.
			attackType.text = StringConstants.ATTACK_TYPE_NAME[1];
		}
		else if(battleData.m_attr_attack._attackType == 2)
		{
			attackType.text = StringConstants.ATTACK_TYPE_NAME[2];
		}
		else if(battleData.m_attr_attack._attackType == 0)
		{
			attackType.text = StringConstants.ATTACK_TYPE_NAME[0];
		}
		if (soldierConfig.requirementList!=null&& soldierConfig.requirementList.Length>0)
		{
			// Only the first requirement is checked, and it is read as a building level
			// requirement.
			BuildingLevelReq buildingReq = soldierConfig.requirementList[0] as BuildingLevelReq;
			if(buildingReq.currentValue <  buildingReq.value)
			{
				// A lower current building level gives a red tip with the needed level; otherwise
				// the tip is cleared.
				string info=string.Format(StringConstants.NEED_SOLDIERS_CAMP_LEVEL,buildingReq.value);
				tipInfo.text = info;
				tipInfo.color = Color.red;
			}
			else if(buildingReq.currentValue >= buildingReq.value)
			{
				tipInfo.text = string.Empty;
			}
		}
		viewSoldierTech(soldier.techList);
	}
	/// <summary>
	/// Only techs with levelLimit 1 are shown. Existing icons are reused by counting down from the
	/// last child; more techs get new icons, and icons left over are hidden. With no icons yet, icons
	/// are created in reverse array order.
	/// </summary>
	public void viewSoldierTech(Tech[] tech)
	{
		if(tech != null)
		{
			if(soldierTechList.transform.childCount > 0)
			{
				int j = soldierTechList.transform.childCount;
				for(int i = 0; i < tech.Length; i++)
				{
					if(tech[i].config.levelLimit == 1)
					{
						if(j > 0)
						{
							// With 3 children and 2 shown techs, children 2 and 1 are filled, and
							// the loop below hides child 0.
							Transform child = soldierTechList.transform.GetChild(--j);
							child.gameObject.SetActive(true);
							child.GetComponent<SoldierTechIcon>().init(tech[i]);
						}
						else
						{
							SoldierTechIcon.createSoldierTechIcon(tech[i], soldierTechList.gameObject);
						}
					}
				}
				for(int k = 0; k < j; k++)
				{
					soldierTechList.transform.GetChild(k).gameObject.SetActive(false);
				}
			}
			else 
			{
				for(int i = tech.Length-1; i >= 0; i--)
				{
					if(tech[i].config.levelLimit == 1)
					{
						SoldierTechIcon techIcon = SoldierTechIcon.createSoldierTechIcon(tech[i], soldierTechList.gameObject);
					}
				}
			}

		}
		// This runs even when tech is null, so the grid is laid out again anyway.
		soldierTechList.Reposition();
	}
	
	public int compareByPosition(Soldier soldier1, Soldier soldier2)
	{
		// Sorts in ascending config position; equal positions compare as 0, and List.Sort gives no
		// fixed order between them.
		return soldier1.config.getSoldierConfigPosition().CompareTo(soldier2.config.getSoldierConfigPosition());
	}
}
