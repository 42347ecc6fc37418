/// <summary>
/// NONE is 0, so the default value means nothing has been placed on the grid square.
/// </summary>
public enum ManorCreateStatus
{
    NONE = 0,       //0=方格未放建筑
    NORMAL = NONE,
    ALLOW = 1,      //1=方格已放建筑，允许建造
    NOT_ALLOW = 2,  //2=方格已放建筑，不允许建造(有两种情况)
}
