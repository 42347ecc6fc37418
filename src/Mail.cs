/// <summary>
/// 邮件 
/// </summary>
public class Mail : DataObject
{
    /// <summary>
    /// Message record. category, type and status are separate integer codes.
    /// </summary>
    public Mail()
        : base()
    {
    }
    /// <summary>
    /// 消息类型
    /// 目前普通消息：1 ）系统消息：0 
    /// ATTACKREPORT        侦查报告
    /// PLUNDERREPORT       掠夺报告
    /// DUELTOWERREPORT     决斗塔报告
    /// SYSTEM              系统消息
    /// CHAT                聊天
    /// MAIL                邮件
    /// INVITE              邀请 
    /// </summary>
    public int category { get; set; }

    /// <summary>
    /// 邮件标题
    /// </summary>
    public string label { get; set; }
    /// <summary>
    /// 消息类型：0 普通消息 1 邮件 2 邀请信息
    /// </summary>
    public int type { get; set; }
    /// <summary>
    /// 消息状态：0未领取未读 1未领取已读 2已领取
    /// </summary>
    public int status { get; set; }
	/// <summary>
	/// 消息状态 种族间：0未领取未读 1未领取已读 2已领取
	/// </summary>
	public int interStatus{get;set;}
    /// <summary>
    /// 邮件创建时间，因为JSON解析不了Date,所以用double表现时间 
    /// </summary>
    public double createDate { get; set; }
    /// <summary>
    /// 邮件发送者名字
    /// </summary>
    public string senderName { get; set; }
    /// <summary>
    /// 邮件发送者等级 
    /// </summary>
    public int senderLevel { get; set; }
    /// <summary>
    /// 邮件标题，如何和Label区分呢？
    /// </summary>
    public string subject { get; set; }
    /// <summary>
    /// 邮件内容 
    /// </summary>
    public string content { get; set; }
    /// <summary>
    /// 奖励设置信息 
    /// </summary>
    public string lootTableSettings { get; set; }
    /// <summary>
    /// The battle record this mail refers to, if there is one.
    /// </summary>
    public CampaignRecord campaignRecord{ get; set; }
    /// <summary>
    /// 0库里 1右边 2左边
    /// </summary>
    public int position{ get; set; }
    /// <summary>
    /// 扩展字段(阻拦战报查看战报用)
    /// </summary>
    public string extension{get;set;}
}
