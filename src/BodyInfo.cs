/*
 * Finds its labels and icons among its child objects when it wakes, and on every frame writes a
 * fixed "9999" into the hp label. None of the other cached labels or icons are written here.
 */
using UnityEngine;

public class BodyInfo : MonoBehaviour {

    private AccessoryIcon ai;
    private UILabel hp;
    private UILabel fangyu;
    private UILabel shanbi;
    private UILabel fuzai;
    private ResourceIcon mi1;
    private ResourceIcon mi2;

	// Use this for initialization
    void Awake()
    {
        // Every child must exist under these names, or GetComponent on the missing child fails
        // during Awake.
        ai = transform.FindChild("AccessoryIcon").GetComponent<AccessoryIcon>();
        hp = transform.FindChild("shengming").GetComponent<UILabel>();
        fangyu = transform.FindChild("fangyu").GetComponent<UILabel>();
        shanbi = transform.FindChild("shanbi").GetComponent<UILabel>();
        fuzai = transform.FindChild("fuzai").GetComponent<UILabel>();

        mi1 = transform.FindChild("MaterialIcon1").GetComponent<ResourceIcon>();
        mi2 = transform.FindChild("MaterialIcon2").GetComponent<ResourceIcon>();
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
         setData();
	}

    public void setData()
    {
        hp.text = "9999";
    }

}
