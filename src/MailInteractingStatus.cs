/// <summary>
/// Explicit values must stay fixed. PENDING is 2, not 0, so a default value of this enum reads as
/// AGREED.
/// </summary>
public enum MailInteractingStatus
{
    AGREED = 0, //已同意
    DISAGREED = 1, //已拒绝
    PENDING = 2, //未处理
    CLOSED = 3, // 已经关闭
}
