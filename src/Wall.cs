/*
 * Axis-aligned wall segment from start to end, tagged with its edge direction, the rectangle it
 * came from and, once built, its spawned object.
 */
using UnityEngine;

public class Wall
{
	public Vector2 start;

	public Vector2 end;

	public int direction;

	public GameObject wallObj;

	public Rect rect;

	public Wall(Vector2 start, Vector2 end, int direction, Rect rect)
	{
		this.start = start;
		this.end = end;
		this.direction = direction;
		this.rect = rect;
	}

	/// <summary>
	/// Sums the x and y spans, which equals the true length only for axis-aligned segments whose
	/// end isn't below the start; e.g. (2,5)→(2,9) gives 4.
	/// </summary>
	public float length
	{
		get
		{
			return this.end.x - this.start.x + this.end.y - this.start.y;
		}
	}

	/// <summary>
	/// Returns a disabled trigger BoxCollider on the wall object, reusing one already there,
	/// centred at (0.5, 0.5, 0) locally; returns null while wallObj is unset.
	/// </summary>
	public BoxCollider addCollider()
	{
		if (this.wallObj)
		{
			BoxCollider boxCollider = this.wallObj.GetComponent<BoxCollider>();
			if (boxCollider == null)
			{
				boxCollider = this.wallObj.AddComponent<BoxCollider>();
			}
			boxCollider.isTrigger = true;
			boxCollider.center = new Vector3(0.5f, 0.5f, 0f);
			boxCollider.enabled = false;
			return boxCollider;
		}
		return null;
	}
}
