/// <summary>
/// Holds an alliance's event resources and score, with its current and next-level resource-output
/// and attack/defence bonuses.
/// </summary>
public class AllianceStarWarData : DataObject{
	public int he3 {get;set;}
	public int titaniumAlloy {get;set;}
	public double resourceBonus {get;set;}//资源产量加成
	public int score {get;set;}//活动积分
	public double battleBonus {get;set;}//攻防加成
	public double battleBonusNextLevel {get;set;}//攻防加成
	public double resourceBonusNextLevel {get;set;}//资源产量加成
}
