/*
 * Popup detailing crystal or gas for the current player. Start caches the player and calls init,
 * which shows the attribute's name, the amount over capacity and the summed hourly production of
 * the matching refinery buildings. Hiding the popup removes it without a tween, and onClick runs
 * only when a handler is set.
 */
using UnityEngine;

public class ResourceInfoTip : PopFVUI {
    public UILabel resouceTypeLabel;
    public UILabel resouceCapacity;
    public UILabel resouceSpeed;
    public GameRoot.VVF onClick;
    private Player player;
    public PlayerAttribute playerAttribute = PlayerAttribute.CRYSTAL;

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }
    }


    public override void onHide()
    {
        base.onHide();
        removeUIWithoutTween();
    }
    // Use this for initialization
    void Start()
    {
        player = DataStore.currentPlayer;
        init();
    }

    public void init()
    {
        int speed = 0;
        Building[] buildings =player.manor.buildings; 
        int attributeIndex = (int)playerAttribute;
        // Index 0 and values past the name table show UNDEFINED.
        if (attributeIndex > 0 && attributeIndex < StringConstants.PLAYER_ATTRIBUTE_NAME.Length)
        {
          resouceTypeLabel.text = StringConstants.PLAYER_ATTRIBUTE_NAME[attributeIndex];
        }
        else
        {
            resouceTypeLabel.text = StringConstants.UNDEFINED;
        }

        if (playerAttribute == PlayerAttribute.CRYSTAL)
        {
            resouceCapacity.text = player.crystal + "/" + player.crystalCapacity;
        }else if (playerAttribute == PlayerAttribute.GAS)
        {
            resouceCapacity.text = player.gas + "/" + player.gasCapacity;
        }

        // Example: two gas refinery stations producing 100 and 150 show "250" followed by the HOUR
        // text; other attributes leave speed at 0.
        if (buildings != null && buildings.Length > 0)
        {

            for (int i = 0; i < buildings.Length; i++)
            {
                if (playerAttribute == PlayerAttribute.GAS)
                {
                    if (buildings[i].config.getLabel() == "BC_GAS_REFINERY_STATION")
                    {
                        speed += buildings[i].resourceProduceSpeed;
                    }                   
                }else if (playerAttribute == PlayerAttribute.CRYSTAL)
                {
                    if (buildings[i].config.getLabel() == "BC_CRYSTAL_REFINERY_STATION")
                    {
                        speed += buildings[i].resourceProduceSpeed;
                    }
                }
            }
        }
        resouceSpeed.text = speed + StringConstants.HOUR;
        
    }
	
	
}
