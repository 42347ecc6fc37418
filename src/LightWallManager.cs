/*
 * Builds light-wall segments around rectangular shield areas on the grid. Callers register shield
 * rectangles with addWall or addWallBuilding and building footprints with addHole, then call
 * buildWall. It turns each shield's four edges into Wall segments, cuts away the parts lying
 * strictly inside another registered rectangle, and spawns and scales one prefab per remaining
 * segment. clearWalls despawns those objects and containsGrid tests a point against the shield
 * rectangles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LightWallManager
{
	private List<GameObject> wallObjectList;

	private List<Wall> wallList;

	private string wallPrefabName = "LightWall";

	/// <summary>
	/// Shield rectangles; their edges become walls.
	/// </summary>
	private List<Rect> wallRectList = new List<Rect>();

	/// <summary>
	/// Building footprints; they cut walls but produce none of their own.
	/// </summary>
	private List<Rect> holeRectList = new List<Rect>();

	public void addWallBuilding(Vector3 position, float shieldWidth, int buildingSizeX, int buildingSizeZ)
	{
		if (shieldWidth > 0f)
		{
			// Each new shield is enlarged by 0.0001 per shield already registered, so its edges
			// differ from earlier shields of the same size; e.g. the third shield grows by 0.0002
			// on every side.
			float num = (float)this.wallRectList.Count * 0.0001f;
			float num2 = GameConstants.MANOR_GRID_SIZE * shieldWidth / 2f;
			this.addWall(new Rect(position.x - num2 - num, position.z - num2 - num, num2 * 2f + 2f * num, num2 * 2f + 2f * num));
		}
		// The footprint hole is inset by 0.01 on each side, so, with testWall's strict bounds,
		// walls lying exactly on the building's border are not cut.
		this.addHole(new Rect(position.x - GameConstants.MANOR_GRID_SIZE * (float)buildingSizeX / 2f + 0.01f, position.z - GameConstants.MANOR_GRID_SIZE * (float)buildingSizeZ / 2f + 0.01f, (float)buildingSizeX * GameConstants.MANOR_GRID_SIZE - 0.02f, (float)buildingSizeZ * GameConstants.MANOR_GRID_SIZE - 0.02f));
	}

	/// <summary>
	/// This overload treats x and y as the centre and width and height as grid-cell counts,
	/// truncated to int.
	/// </summary>
	public void addWallBuilding(Rect buildingRect, float shieldWidth)
	{
		Vector3 position = new Vector3(buildingRect.x, 0.05f, buildingRect.y);
		this.addWallBuilding(position, shieldWidth, (int)buildingRect.width, (int)buildingRect.height);
	}

	public void addHole(Rect holeRect)
	{
		this.holeRectList.Add(holeRect);
	}

	/// <summary>
	/// Despawns the spawned walls but leaves the rectangle lists and wallObjectList as they are.
	/// </summary>
	public void clearWalls()
	{
		if (this.wallObjectList == null)
		{
			return;
		}
		foreach (GameObject o in this.wallObjectList)
		{
			Game79Spawner.Destroy(o, false);
		}
	}

	public void addWall(Rect wallRect)
	{
		this.wallRectList.Add(wallRect);
	}

	/// <summary>
	/// Edge order per rectangle: 0 bottom at yMin, 1 right at xMax, 2 top at yMax, 3 left at xMin.
	/// Every segment runs in increasing coordinate, which Wall.length and the splitting in testWall
	/// rely on.
	/// </summary>
	public void buildWall()
	{
		if (this.wallRectList == null)
		{
			return;
		}
		this.wallList = new List<Wall>();
		foreach (Rect rect in this.wallRectList)
		{
			this.testWall(new Wall(new Vector2(rect.xMin, rect.yMin), new Vector2(rect.xMax, rect.yMin), 0, rect), this.wallList);
			this.testWall(new Wall(new Vector2(rect.xMax, rect.yMin), new Vector2(rect.xMax, rect.yMax), 1, rect), this.wallList);
			this.testWall(new Wall(new Vector2(rect.xMin, rect.yMax), new Vector2(rect.xMax, rect.yMax), 2, rect), this.wallList);
			this.testWall(new Wall(new Vector2(rect.xMin, rect.yMin), new Vector2(rect.xMin, rect.yMax), 3, rect), this.wallList);
		}
		this.wallObjectList = new List<GameObject>();
		GameObject original;
		ResourceManager.tryFindPrefab(this.wallPrefabName, out original);
		foreach (Wall wall in this.wallList)
		{
			GameObject gameObject = Game79Spawner.Spawn(original, false);
			// Rotation is -90 degrees times direction about Y. For directions 2 and 3 the pivot
			// moves to the segment's far end, so after rotation the prefab, scaled along X by the
			// length, still covers the segment.
			gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, -90f * (float)wall.direction, 0f));
			if (wall.direction == 2)
			{
				gameObject.transform.position = new Vector3(wall.start.x + wall.length, 0f, wall.start.y);
			}
			else if (wall.direction == 3)
			{
				gameObject.transform.position = new Vector3(wall.start.x, 0f, wall.start.y + wall.length);
			}
			else
			{
				gameObject.transform.position = new Vector3(wall.start.x, 0f, wall.start.y);
			}
			// Height 6 and depth 1 are fixed; only X scales with segment length.
			gameObject.transform.localScale = new Vector3(wall.length, 6f, 1f);
			this.wallObjectList.Add(gameObject);
			wall.wallObj = gameObject;
		}
	}

	/// <summary>
	/// Splits one edge against every other registered rectangle, shields first and then holes. A
	/// working list starts with the edge; for each rectangle, any piece whose line lies strictly
	/// inside the rectangle's span is trimmed, split around it, or removed when fully covered. The
	/// surviving pieces are appended to wallList.
	/// </summary>
	private void testWall(Wall wall, List<Wall> wallList)
	{
		List<Wall> list = new List<Wall>();
		list.Add(wall);
		Rect[] array = new Rect[this.wallRectList.Count + this.holeRectList.Count];
		this.wallRectList.CopyTo(array);
		this.holeRectList.CopyTo(array, this.wallRectList.Count);
		for (int i = 0; i < array.Length; i++)
		{
			Rect rect = array[i];
			// Skips the edge's own rectangle; Rect compares by value, so an identical duplicate
			// rectangle is also skipped.
			if (wall.rect != rect)
			{
				for (int j = 0; j < list.Count; j++)
				{
					Wall wall2 = list[j];
					if (wall2.start.y == wall2.end.y)
					{
						// Strict bounds: an edge lying exactly on the other rectangle's border is
						// not cut.
						if (wall2.start.y > rect.yMin && wall2.start.y < rect.yMax)
						{
							if (wall2.start.x < rect.xMin)
							{
								if (wall2.end.x <= rect.xMax && wall2.end.x > rect.xMin)
								{
									// Wall is a class, so trimming wall2 edits the piece held in
									// list.
									wall2.end.x = rect.xMin;
								}
								else if (wall2.end.x > rect.xMax)
								{
									// Example: a bottom edge from x 0 to 10 against a rectangle
									// spanning x 3 to 6 becomes 0–3 plus a new piece 6–10,
									// inserted right after it; that piece starts at xMax, so this
									// rectangle leaves it alone.
									float x = wall2.end.x;
									wall2.end.x = rect.xMin;
									Wall item = new Wall(new Vector2(rect.xMax, wall2.start.y), new Vector2(x, wall2.start.y), wall2.direction, wall2.rect);
									if (j < list.Count - 1)
									{
										list.Insert(j + 1, item);
									}
									else
									{
										list.Add(item);
									}
								}
							}
							else if (wall2.start.x >= rect.xMin && wall2.start.x < rect.xMax)
							{
								if (wall2.end.x <= rect.xMax)
								{
									// The piece lies wholly within the rectangle, so it is removed
									// and j steps back so the next piece isn't skipped.
									list.RemoveAt(j);
									j--;
								}
								else
								{
									// The piece starts inside and ends beyond the rectangle, so
									// its start moves to the far edge.
									wall2.start.x = rect.xMax;
								}
							}
						}
					}
					else if (wall2.start.x == wall2.end.x && wall2.start.x > rect.xMin && wall2.start.x < rect.xMax)
					{
						// Vertical pieces get the same trim, split and remove rules along Y.
						if (wall2.start.y < rect.yMin)
						{
							if (wall2.end.y <= rect.yMax && wall2.end.y > rect.yMin)
							{
								wall2.end.y = rect.yMin;
							}
							else if (wall2.end.y > rect.yMax)
							{
								float y = wall2.end.y;
								wall2.end.y = rect.yMin;
								Wall item2 = new Wall(new Vector2(wall2.start.x, rect.yMax), new Vector2(wall2.start.x, y), wall2.direction, wall2.rect);
								if (j < list.Count - 1)
								{
									list.Insert(j + 1, item2);
								}
								else
								{
									list.Add(item2);
								}
							}
						}
						else if (wall2.start.y >= rect.yMin && wall2.start.y < rect.yMax)
						{
							if (wall2.end.y <= rect.yMax)
							{
								list.RemoveAt(j);
								j--;
							}
							else
							{
								wall2.start.y = rect.yMax;
							}
						}
					}
				}
			}
		}
		foreach (Wall item3 in list)
		{
			wallList.Add(item3);
		}
	}

	public void setPrefabName(string name)
	{
		this.wallPrefabName = name;
	}

	/// <summary>
	/// Tests against shield rectangles only, not holes; Rect.Contains includes the min edges and
	/// excludes the max edges.
	/// </summary>
	public bool containsGrid(Vector2 pos)
	{
		foreach (Rect rect in this.wallRectList)
		{
			if (rect.Contains(pos))
			{
				return true;
			}
		}
		return false;
	}
}
