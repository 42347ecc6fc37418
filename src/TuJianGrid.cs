using UnityEngine;

public class TuJianGrid : MonoBehaviour
{
	protected virtual void Awake()
	{
	
	}
	// Use this for initialization
	void Start ()
	{
		// Sizes this widget to one cell of its parent UIGrid; without such a parent the widget
		// keeps its own size.
		if(transform.parent != null)
		{
			UIGrid grid = transform.parent.GetComponent<UIGrid>();
			if(grid != null)
			{
				GetComponent<UIWidget>().width = (int)grid.cellWidth;
				GetComponent<UIWidget>().height = (int)grid.cellHeight;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
