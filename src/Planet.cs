/// <summary>
/// A planet of a solar system, placed on its orbit by radius and angle (degrees around y).
/// </summary>
public class Planet : Star
{
	public Planet()
	{
	}

	public string label { get; set; }

	public float radius { get; set; }

	public float rotation { get; set; }
}
