using UnityEngine;

/// <summary>
/// A planet in the stellar system view. A planet held by rebels carries an arrow, and a tap on it
/// opens the rebel base to attack.
/// </summary>
public class PlanetServlet : StarServlet
{
    public bool hasCampaign;
    GameObject campaignMark;

    public void setCampaign(bool hasCampaign)
    {
        this.hasCampaign = hasCampaign;
        // The arrow is made on the first rebel mark and afterwards only toggled.
        if (hasCampaign)
        {
            if (campaignMark == null)
                campaignMark = Util.createGameObject("StellarArrow", Vector3.zero, Quaternion.identity, gameObject);
            campaignMark.SetActive(true);
        }
        else if (campaignMark != null)
            campaignMark.SetActive(false);
    }

    protected override void onTapped(object sender, System.EventArgs e)
    {
        if (hasCampaign)
        {
            string label = (star as Planet).label;
            GameManager.getInstance().rebelPlanetLabel = label;
            StarWarAction.viewPlanetRebelInfo(label, GameManager.getInstance().viewRebelPlanet);
        }
        else
        {
            base.onTapped(sender, e);
        }
    }
}
