/// <summary>
/// Explicit values must stay fixed, because they are cast to and from int.
/// </summary>
public enum MailCategory
{
    PERSONAL = 0, //个人
    SYSTEM = 1, //系统
    ALLIANCE = 2, //联盟
    CAMPAIGN_RECORD = 3, //战斗录像
}
