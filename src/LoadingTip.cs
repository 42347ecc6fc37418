using UnityEngine;

public class LoadingTip : MonoBehaviour{
	public GameRoot.VVVF _confirmCb;
	public GameRoot.VVF _cb;

	public UILabel confirmLabel;
	// Use this for initialization
	void Start () {
       
	}

    // Update is called once per frame
    void Update()
    {

    }

	/// <summary>
	/// _cb is handed to _confirmCb rather than called directly. The tip removes itself even when no
	/// callback is set.
	/// </summary>
	public void onConfirmButtonClick(){
		if (_confirmCb != null){
			_confirmCb(_cb);
		}
	    UIUtil.removeUI(gameObject);
	}
}
