/// <summary>
/// Mail states with fixed values from 0 to 3: unread, read, replied and draft.
/// </summary>
public enum MailStatus
{
    UNREAD = 0,
    READ = 1,
    REPLIED = 2,
    DRAFT = 3,
}
