/*
 * Shows a mech's name and main-body sprite. CreateMechIcon instantiates the prefab under a parent
 * and fills it, and mechs of type 5 also get their own frame and baseboard sprites. A click passes
 * this GameObject to onClick, which must be set.
 */
using UnityEngine;

public class SimpleMechaIcon: MonoBehaviour 
{
	public GameRoot.VOF onClick;
	public Mech mymech;
	public UISprite mechIcon;
	public UISprite frameSprite;
	public UISprite baseboardSprite;
	public void Update() 
	{	
	}
	public void OnClick()
	{
		onClick(this.gameObject);
	}
	public static SimpleMechaIcon CreateMechIcon(Mech mech,GameObject parent=null)
	{
		SimpleMechaIcon mechaIcon = UIUtil.createComponentUI("SimpleMechaIcon", parent) as SimpleMechaIcon;
		mechaIcon.SetMechIconData(mech);
		return mechaIcon;
	}
	public void SetMechIconData(Mech mech)
	{
		mymech = mech;
		UILabel name = transform.FindChild("Label").GetComponent<UILabel>();
		name.text = mech.name;
		mechIcon.spriteName = mymech.mainBodyPrefab;
        if (mech.mechType == 5)
        {
            baseboardSprite.spriteName = "zhanjian1(128)";
            frameSprite.spriteName = "zhanjian2(128)";
        }
	}
}
