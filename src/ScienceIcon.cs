/*
 * Clickable tile that binds its "ScienceSprite" and "NameLabel" children in Awake;
 * CreateScienceIcon instantiates the "ScienceIcon" prefab under a parent, Update calls
 * SetScienceIconData every frame, and OnClick passes the GameObject to onClick only when a handler
 * is attached.
 */
using UnityEngine;

public class ScienceIcon : MonoBehaviour {

	
    public GameRoot.VOF onClick;

    private UISprite scienceSprite;
    private UILabel iconName;
    void Awake()
    {
        scienceSprite = transform.FindChild("ScienceSprite").GetComponent<UISprite>();
        iconName = transform.FindChild("NameLabel").GetComponent<UILabel>();
    }
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
        SetScienceIconData();
	}

    public static ScienceIcon CreateScienceIcon(GameObject parent)
    {
        ScienceIcon scienceIcon = UIUtil.createComponentUI("ScienceIcon", parent) as ScienceIcon;
        return scienceIcon;
    }

    public void SetScienceIconData()
    {

    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
