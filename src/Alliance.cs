/// <summary>
/// Alliance record; the Chinese comments name each field as it comes from the server.
/// </summary>
public class Alliance : DataObject{
	public string outerPost {get;set;}//外部职位: common member/leader/liberal member
	public string innerPost {get;set;}//内部职位: 精锐 
	public int level {get;set;}//联盟等级
	public double allianceQQ {get;set;}//联盟QQ
	public int memberAmount {get;set;}//联盟成员数量
	public int memberLimit {get;set;}//成员上限
	public string name {get;set;}//联盟名字
	public int admittanceLevel {get;set;}//申请加入等级
	public int number {get;set;}//联盟ＩＤ
	public string leaderName {get;set;}//联盟长的名字
	public int allianceAdmittanceType {get;set;}//是否加入
	public Player[] memberList {get;set;}//联盟成员
	public Tech[] techList {get;set;}
	public AllianceStarWarData allianceStarWarData {get;set;}
	public StarShip starShip {get;set;}
	public Camp camp {get;set;}
	public int side {get;set;}//联盟属性
	public double expCurLevel {get;set;}//联盟当前等级经验值
	public double expNextLevel {get;set;}//联盟下一等级经验值
}
