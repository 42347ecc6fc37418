/*
 * Creates a clickable icon under a given parent through UIUtil and reports clicks by passing its
 * own GameObject to the onClick delegate.
 */
using UnityEngine;

public class VIPInfoIcon : MonoBehaviour {

    public UIGrid grid;
    public GameRoot.VOF onClick;
    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static VIPInfoIcon CreateIcon(GameObject parent)
    {

        VIPInfoIcon icon = UIUtil.createComponentUI("VIPInfoIcon", parent) as VIPInfoIcon;

        return icon;
    }

    public void SetData(string vip)
    {

        refresh();
    }


    public void refresh()
    {
    }


    public void OnClick()
    {
        // With no handler assigned, clicks do nothing.
        if (this.onClick != null)
            this.onClick(this.gameObject);
    }

}
