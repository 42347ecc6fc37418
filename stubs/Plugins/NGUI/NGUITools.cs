// Replacement for NGUI's NGUITools: making children under a UI object (from a prefab or a new object holding a component) and shifting the depth of a UI subtree.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent: local position zero, no rotation, scale one, the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
			Attach(go, parent);
		return go;
	}

	/// <summary>Makes a new child object of the parent holding a new component T; the object is named after T without a leading "UI".</summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		string name = typeof(T).Name;
		if (name.Length > 2 && name.StartsWith("UI"))
			name = name.Substring(2);
		GameObject go = new GameObject(name);
		if (parent != null)
			Attach(go, parent);
		return go.AddComponent<T>();
	}

	private static void Attach(GameObject go, GameObject parent)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>
	/// Adds the adjustment to the depth of the panels under go when go holds a panel (returns 1),
	/// otherwise to the depth of the widgets under go (returns 2); returns 0 when there is nothing to adjust.
	/// Inactive objects are included.
	/// </summary>
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null)
			return 0;
		if (go.GetComponent<UIPanel>() != null)
		{
			foreach (UIPanel panel in go.GetComponentsInChildren<UIPanel>(true))
				panel.depth = panel.depth + adjustment;
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		if (widgets.Length == 0)
			return 0;
		foreach (UIWidget w in widgets)
			w.depth = w.depth + adjustment;
		return 2;
	}
}
