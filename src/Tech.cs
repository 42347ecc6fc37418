/// <summary>
/// A player's state for one tech: level, value, status, experience progress, and effects at this
/// level and the next, linked to its TechConfig.
/// </summary>
public class Tech : DataObject
{
	public Tech()
	{
	}

	public int level { get; set; }

	public float value { get; set; }

	public TechConfig config { get; set; }

	public float levelUpTimeCost { get; set; }

	public int status { get; set; }

	public double expToCurLevel { get; set; }

	public double exp { get; set; }

	public double expNextLevel { get; set; }

	public Effect[] effects { get; set; }

	public Effect[] effectsOfNextLevel { get; set; }
}
