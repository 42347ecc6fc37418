/// <summary>
/// Data record for a ship: status, a three-part position, and its solar id.
/// </summary>
public class StarShip : DataObject
{
	public StarShip()
	{
	}

	public int status { get; set; }

	public double positionX { get; set; }

	public double positionY { get; set; }

	public double positionZ { get; set; }

	public double solarId { get; set; }
}
