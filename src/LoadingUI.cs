/*
 * Loading screen whose tip label steps through StringConstants.TIPS, one tip per Start.
 */
using UnityEngine;

public class LoadingUI : FVUI {

	public UISlider luis;

	public UILabel tips;

	
	protected override void Awake() {
		base.Awake();
		
	}

	/// <summary>
	/// Static, so it survives between screens; the first Start picks a random start, and the modulo
	/// keeps later values in range.
	/// </summary>
	static int tipIndex = -1;

	// Use this for initialization
	protected override void Start () {
		if (tipIndex == -1) {
			tipIndex = Random.Range(0, StringConstants.TIPS.Length);
		}

		tips.text = StringConstants.LITTLE_TIPS +  StringConstants.TIPS[tipIndex % StringConstants.TIPS.Length];

		tipIndex ++;
	}

    void OnDestroy()
    {

    }
	
	// Update is called once per frame
	protected override void  Update () {
	    
	}
}
