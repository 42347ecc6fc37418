/*
 * Shows a building's defence mech as a spawned model standing on the placeholder. Each
 * refreshStatus passes building.defenceMech to setDefendMech, which reuses, recolors or replaces
 * the model. Each logic frame turns the model away from the command center.
 */
using UnityEngine;

public class ManorMechPlaceholder : ManorBuildingServlet
{
    private Mech defendMech;
    private UnitServlet defendMechS;
    
	public ManorMechPlaceholder ()
	{
	}

    public override void onManorLogicFrame()
    {
        base.onManorLogicFrame();
        if(defendMechS != null && ManorManager.getInstance() != null && ManorManager.getInstance().commandCenter != null)
        {
            // The vector from the command center to this placeholder is used as the facing, so the
            // mech looks outward. Footstep display is switched off every frame.
            Quaternion rot = Quaternion.LookRotation(transform.position - ManorManager.getInstance().commandCenter.transform.position);
            defendMechS.transform.rotation = rot;
            defendMechS.showFootstep(false);
        }
    }

    public void setDefendMech(Mech dMech)
    {
        // For the same mech, the model is only moved back onto the placeholder and given the
        // current player color, with no respawn.
        if (dMech == defendMech)
        {
            if(defendMechS != null)
            {
                defendMechS.transform.position = transform.position;
                defendMechS.changeColor(DataStore.currentPlayer.color);
            }
        }
        else
        {
            if (defendMechS != null)
            {
                // The old model is despawned before a different mech, or null, takes its place.
                Game79Spawner.Destroy(defendMechS.gameObject, false);
            }

            defendMech = dMech;
            if (dMech != null)
            {
                GameObject mechGo = ResourceManager.getPrefab(dMech.getMainBodyPrefabWithGeneration());

                GameObject go, myGo = gameObject;
                // Spawns the model at this position with a 180 degree yaw, then parents it so it
                // moves with the placeholder.
                go = Game79Spawner.Spawn(mechGo, transform.position, new Vector3(0, 180, 0), false);

                if (go != null)
                {
                    defendMechS = go.GetComponent<UnitServlet>();
                    defendMechS.transform.parent = myGo.transform;
                    defendMechS.changeColor(DataStore.currentPlayer.color);
                    defendMechS.unitActionIdle();
                    // The first facing uses ViewModeManorManager's command center; later frames
                    // use ManorManager's command center in onManorLogicFrame.
                    if (ViewModeManorManager.getInstance() != null)
                    {
                        ManorBuildingServlet commandCenter = ViewModeManorManager.getInstance().commandCenter;
                        if (commandCenter != null)
                        {
                            Quaternion rot = Quaternion.LookRotation(transform.position - ViewModeManorManager.getInstance().commandCenter.transform.position);

                            defendMechS.transform.rotation = rot;
                        }
                    }
                }
            }
        }
    }

    protected override void refreshStatus()
    {
        base.refreshStatus();
        setDefendMech(building.defenceMech);
    }
    
    public override void refresh()
    {
        base.refresh();
    }

    public override void OnDisable()
    {
        // The spawned model is despawned and the mech cleared, so the next refresh spawns it again.
        if (defendMechS != null)
        {
            Game79Spawner.Destroy(defendMechS.gameObject, false);
        }
        defendMech = null;
        defendMechS = null;
        base.OnDisable();
    }
}
