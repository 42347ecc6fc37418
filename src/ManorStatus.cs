/// <summary>
/// NORMAL is 0, so the default value is the plain base view.
/// </summary>
public enum ManorStatus
{
    NORMAL = 0,     //正常状态
    CAMPAIGN_MAP = 1,   //游侠歼灭战
    MECH_DEPOT = 2, //机甲库
    SIEGE_MAP = 3,  //攻城掠地
}
