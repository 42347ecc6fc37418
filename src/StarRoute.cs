/// <summary>
/// A route between two solars; given one end, linkedSolar returns the other, or null for a solar
/// not on the route.
/// </summary>
public class StarRoute : DataObject
{
	public StarRoute()
	{
	}

	public Solar linkedSolar(Solar solar)
	{
		if (solar == connectSolars[0])
		{
			return connectSolars[1];
		}
		if (solar == connectSolars[1])
		{
			return connectSolars[0];
		}
		return null;
	}

	public string label { get; set; }

	public double distance { get; set; }

	public double he3Need { get; set; }

	public Solar[] connectSolars { get; set; }
}
