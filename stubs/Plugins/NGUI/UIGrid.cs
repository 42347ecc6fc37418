// Replacement for NGUI's UIGrid: lays its active children out in rows of cells (cellWidth x cellHeight, maxPerLine to a row, 0 = one row), sorted by name or by a custom comparer; repositionNow defers the layout to its next Update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Sorting
	{
		None,
		Alphabetic,
		Custom,
	}

	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Cells per row; 0 puts every child on one row.</summary>
	public int maxPerLine = 0;
	public Sorting sorting = Sorting.None;
	/// <summary>The comparer used when sorting is Custom.</summary>
	public Comparison<Transform> onCustomSort;

	private bool mReposition;

	/// <summary>Set to lay the children out on the grid's next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (!value)
				return;
			mReposition = true;
			enabled = true;
		}
	}

	private void Start()
	{
		Reposition();
	}

	private void Update()
	{
		if (mReposition)
			Reposition();
	}

	/// <summary>The active children, in the grid's sort order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; i++)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && t.gameObject.activeSelf)
				list.Add(t);
		}
		Comparison<Transform> compare = null;
		if (sorting == Sorting.Alphabetic)
			compare = (a, b) => string.CompareOrdinal(a.name, b.name);
		else if (sorting == Sorting.Custom)
			compare = onCustomSort;
		if (compare != null && list.Count > 1)
			list = list.OrderBy(t => t, Comparer<Transform>.Create(compare)).ToList(); // stable
		return list;
	}

	/// <summary>The index-th entry of GetChildList, or null when there is none.</summary>
	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	/// <summary>Puts the transform under the grid and lays the grid out again.</summary>
	public void AddChild(Transform trans)
	{
		if (trans == null)
			return;
		trans.parent = transform;
		Reposition();
	}

	/// <summary>Takes the transform out of the grid (it loses its parent) and lays the rest out again; false if it was not a child.</summary>
	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform)
			return false;
		t.parent = null;
		Reposition();
		return true;
	}

	/// <summary>
	/// Places the active children in sort order: the i-th goes to column i % maxPerLine and row
	/// i / maxPerLine (one row when maxPerLine is 0), at (cellWidth * column, -cellHeight * row),
	/// each keeping its z.
	/// </summary>
	public void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				y++;
			}
		}
	}
}
