/*
 * Soldier configuration that extracts named entries from its comma-separated, colon-keyed
 * description.
 */
using System;

/// <summary>
/// 兵种配置信息 
/// </summary>
public class SoldierConfig : BattleUnitConfig
{
    public SoldierConfig()
        : base()
    {
    }
    
    // 0 常规  1 微型 2 精英
	public int soldierType { get; set; }
	
	public string getSoldierConfigInfo(){
		string des = getDescription();
		// The description is split on ',' and each part on ':'; the first "info" key wins, e.g.
		// "info:abc,position:3" gives "abc", and only the text before a second colon is kept.
		string[] desArr = des.Split(',');
		foreach(string str in desArr){
			string[] kvArr = str.Split(':');
			if(kvArr.Length>1){
				if(kvArr[0] == "info"){
					return kvArr[1];
				}
			}
		}
		return string.Empty;
	}
	public string getSoldierConfigPosition(){//3KAS M1A1 4WS M2B1 5SSC M3C1 6SSWS M4D1
			
		string des = getDescription();
		
		string[] desArr = des.Split(',');
		
		foreach(string str in desArr){
			string[] kvArr = str.Split(':');
			if(kvArr.Length>1){
				if(kvArr[0] == "position"){
					return kvArr[1];
				}
			}
		}
		// Without a "position" entry, the default "9" is returned.
		return "9";
	}
	
	
}
