/// <summary>
/// Explicit values must stay fixed, because they are cast to and from int.
/// </summary>
public enum MailType
{
    ALLIANCE_INVITE = 0, //加入联盟
    ALLIANCE_APPLY_JOIN = 1, //申请加入联盟
}
