/*
 * During Awake, sets the UIGrid cell size to the parent UIPanel's width and height, so each cell
 * matches the panel.
 */
using UnityEngine;

public class InitGrid : MonoBehaviour {

	void Awake()
	{
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		UIGrid grid = GetComponent<UIGrid>();
		if(grid!=null)
		{
			grid.cellWidth = transform.parent.GetComponent<UIPanel>().width;
			grid.cellHeight = transform.parent.GetComponent<UIPanel>().height;
		}
	}
	// Use this for initialization
	void Start () 
	{
	}

	void Update () 
	{
	}

}
