/*
 * Resizes the background widget every frame to 110% of the design UI height, with a width that
 * follows the screen aspect ratio. On click, it runs only the most recently added handler.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBG : MonoBehaviour {

	private UIWidget uiWidget;

	public List<GameRoot.VVF> OnClickBG = new List<GameRoot.VVF>();

	// Use this for initialization
	void Start () {
		this.uiWidget = GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {

		this.uiWidget.height = (int)(GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT * 1.1f);
		this.uiWidget.width = (int)(GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT * GameRoot.uiWHRatio * 1.1f);
	}

	protected virtual void OnClick()
	{
		// Treats OnClickBG as a stack: only the last entry fires.
		int num = OnClickBG.Count;
		if(num > 0 && OnClickBG[num - 1] != null)
			OnClickBG[num - 1]();
	}
}
