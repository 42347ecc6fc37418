/// <summary>
/// NORMAL is 0, so an unset move status means the building has not been moved.
/// </summary>
public enum ManorBuildingMoveStatus
{
    NORMAL = 0, //正常显示状态，没有被移动
    NONE = NORMAL,
    NEW = 1, //新建筑
    BLOCKED = 2, //阻碍中
}
