/// <summary>
/// Holds one alliance's entry in a ranked listing: name, score, server, camp, related id, ranking,
/// level and leader.
/// </summary>
public class AllianceCopy : DataObject{
	public string name {get;set;}//联盟名字
	public int score {get;set;}//得分
	public string serverShortName {get;set;}
	public Camp camp {get;set;}
	public double relatedId {get;set;}
	public int ranking {get;set;}
	public int level {get;set;}
	public string leaderName {get;set;}//联盟长的名字
}
