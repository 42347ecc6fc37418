using UnityEngine;

/// <summary>
/// A player's craft staying in the stellar system, with its name tag on the star screen.
/// </summary>
public class PlayerShipServlet : MonoBehaviour
{
    StellarSystem stellarSystem;
    PlayerShipTag shipTag;

    public void init(SpaceCraft spaceCraft, StellarSystem stellarSystem)
    {
        this.stellarSystem = stellarSystem;
        shipTag = PlayerShipTag.CreatePlayerShipTag(GameRoot.starScreen);
        shipTag.nameLabel.text = spaceCraft.fullName;
    }

    void Update()
    {
        if (shipTag != null)
        {
            // The tag follows the ship in UI space and shows only while its system is the one in
            // view.
            shipTag.transform.localPosition = Universe.getInstance().getPositionOnUI(transform.position);
            shipTag.gameObject.SetActive(Universe.getInstance().status == Universe.STATUS_STELLAR && Universe.getInstance().stellarSystem == stellarSystem);
        }
    }

    public void OnDisable()
    {
        // The tag lives under the star screen, so it is destroyed by hand.
        if (shipTag != null && shipTag.gameObject != null)
            Destroy(shipTag.gameObject);
    }
}
