/// <summary>
/// Selects which axes a random move uses: none, one pair of axes, or all three.
/// </summary>
public enum RandomMoveCoordinates
{
    None,
    XY,
    XZ,
    YZ,
    XYZ
}
