using UnityEngine;

/// <summary>
/// A body on the star map: its place and the prefab that shows it. Solar and Planet derive from it.
/// </summary>
public class Star : DataObject
{
	public Star()
	{
	}

	public string prefab { get; set; }

	public float positionX { get; set; }

	public float positionY { get; set; }

	public float positionZ { get; set; }

	/// <summary>
	/// Galaxy coordinates, in the x/y plane.
	/// </summary>
	public Vector3 position
	{
		get
		{
			return new Vector3(positionX, positionY, positionZ);
		}
	}
}
