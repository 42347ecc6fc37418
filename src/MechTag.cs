/*
 * Name tag for a mech. init shows one star for each generation level and sets the coloured name.
 */
using UnityEngine;

public class MechTag : MonoBehaviour {

	public UISprite[] stars;
	public UILabel name;
	
	public static MechTag CreateMechTag(GameObject parent = null)
	{
		MechTag tag = UIUtil.createComponentUI("MechTag", parent, false) as MechTag;
		return tag;
	}
	
	public void init(BattleMech mech)
	{
		for (int i = 0; i < stars.Length; i ++)
		{
			// Star i is active only when i is less than generation. Generation 2 with five star
			// sprites shows the first two.
			stars[i].gameObject.SetActive(i < mech.generation);
		}
		name.text = mech.getColorName();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
