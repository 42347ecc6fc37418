/*
 * Describes a player-attribute requirement; only paType 0 yields text, the player-level template
 * filled with value, and any other type gives an empty string.
 */
using UnityEngine;

public class PlayerAttributeReq : BaseRequirement 
{
	public PlayerAttributeReq () {
	
	}

	public int paType{get;set;}

	public override string getDescription(){
		if(paType == 0){
			return StringConstants.replace(StringConstants.PLAYER_LEVEL_REQ, value+string.Empty);
		}
		return string.Empty;
	}
}
