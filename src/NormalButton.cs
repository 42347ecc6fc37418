/*
 * Holds a button's icon sprites and an arbitrary payload in obj, and copies labelText into its
 * label when it starts.
 */
using UnityEngine;

public class NormalButton : MonoBehaviour
{
    [HideInInspector]
	public object obj;
    public string labelText;
    public UISprite upogradeIcon;
    public UISprite enhanceIcon;
    public UISprite zhushouIcon;
    public UISprite infoIcon;
    public UISprite harvestIcon;
    public UISprite soldierIcon;
    public UISprite researchIcon;
    public UISprite completeIcon;
    public UISprite cancelIcon;
    public UISprite chaichuIcon;
    public UILabel label;

	void Start()
	{
        label.text = labelText;
	}

    /// <summary>
    /// parent defaults to null. The prefab is built through UIUtil, and the `as` cast gives null if
    /// the type does not match.
    /// </summary>
    public static NormalButton CreateNormalButton(GameObject parent = null)
    {

        NormalButton button = UIUtil.createComponentUI("NormalButton", parent, false) as NormalButton;
        return button;
    }
}
