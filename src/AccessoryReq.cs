/*
 * Works out how one required part slot of a mech should be shown. currentValue counts the copies
 * of the part that are owned, composeAble says whether the part can be made, and the mech level is
 * compared with the part config's levelNeed.
 */
using UnityEngine;

public class AccessoryReq : BaseRequirement
{
	public AccessoryConfig accessoryConfig{get;set;}
	public bool composeAble{get;set;}

	/// <summary>
	/// The branches are tested in order. For example, currentValue 2, levelNeed 10 and mechLevel 8
	/// gives HAVE_ACC_LEVEL_NOT_ENOUGH. The final else catches any values the earlier tests miss,
	/// such as a negative count.
	/// </summary>
	public MechAccPosStatus getAccessoryStatus(int mechLevel){
		//没有配件，且不能合成->缺少
		if(currentValue == 0 && composeAble == false){
			return MechAccPosStatus.ACC_LACK;
		}else if(currentValue > 0 && mechLevel >= accessoryConfig.levelNeed){//有配件，且战甲等级符合
			return MechAccPosStatus.HAVE_ACC_TO_EQUIP;
		}else if(currentValue > 0 && mechLevel < accessoryConfig.levelNeed){//有配件，但是战甲等级不符合
			return MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH;
		}else if(currentValue == 0 && composeAble == true && mechLevel >= accessoryConfig.levelNeed){//没有配件，可以合成，且战甲等级符合
			return MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP;
		}else if(currentValue == 0 && composeAble == true && mechLevel < accessoryConfig.levelNeed){//没有配件，可以合成，但是战甲等级不符合
			return MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH;
		}else{//没有配件，不能合成，缺少
			return MechAccPosStatus.ACC_LACK;
		}
	}
}
