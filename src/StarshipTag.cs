/*
 * Overhead tag for a starship, built from the StarshipTag prefab; on Start it shows the text of
 * StringConstants.SKY_ALLIANCE_ENTERPRISE_ID and hides its time slider.
 */
using UnityEngine;

public class StarshipTag : MonoBehaviour 
{
    public UILabel nameLabel;
    public UISlider timeSlider;

    public static StarshipTag CreateStarshipTag(GameObject parent = null)
    {
        StarshipTag shipTag = UIUtil.createComponentUI("StarshipTag", parent, false, false) as StarshipTag;
        return shipTag;
    }


    // Use this for initialization
    void Start()
    {
        // 设置星舰的名字
        nameLabel.text = StringConstants.SKY_ALLIANCE_ENTERPRISE_ID;
        timeSlider.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
