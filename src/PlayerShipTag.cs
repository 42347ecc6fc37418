using UnityEngine;

public class PlayerShipTag : MonoBehaviour 
{
    public UILabel nameLabel;
    public UISlider timeSlider;

    public static PlayerShipTag CreatePlayerShipTag(GameObject parent = null)
    {
        PlayerShipTag shipTag = UIUtil.createComponentUI("PlayerShipTag", parent, false, false) as PlayerShipTag;
        return shipTag;
    }


	// Use this for initialization
	void Start () {
        // The time slider starts hidden, and nameLabel is not set here.
        timeSlider.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
       
	}
}
