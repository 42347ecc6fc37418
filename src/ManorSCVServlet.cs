/*
 * Drives a worker unit that shuttles between a crystal and its station. createSCV spawns the model
 * and attaches this component, init places two waypoints, and each onManorLogicFrame advances a
 * timed cycle of mining, carrying and returning. State changes are driven by timers, not by
 * arrival, so each moving leg lasts SCV_MOVING_TIME whatever the distance.
 */
using UnityEngine;

public class ManorSCVServlet : ManorUnitServlet
{
    public static readonly float SCV_MOVING_TIME = 2f;
    public static readonly float SCV_STOP_TIME_MINING = 2.5f;
    public static readonly float SCV_STOP_TIME_BUILDING = 2f;

    public enum SCVWorkType
    {
        MINING_CRYSTAL = 0
        ,BUILDING
    }

    public enum SCVMoveStatus
    {
        MOVING = 0
        ,STOP
    }

    private SCVWorkType workType;
    private SCVMoveStatus moveStatus;

    private ManorBuildingServlet relatedBuilding;

    private Vector3 waypoint1;
    private Vector3 waypoint2;
    private Vector3 currWaypoint;

    private float speed;
    private float dist;
    private float statusCounter;
    private float miningTime;
    

    public ManorSCVServlet()
        : base()
    {
    }
    
    public override void onManorLogicFrame()
    {        
        // Before init, the whole frame is skipped, including the base volume update.
        if (!inited)
        {
            return;
        }
        base.onManorLogicFrame();
        processStatus();
        if (moveStatus == SCVMoveStatus.MOVING)
        {
            processRotate();
            processMove();
        }
    }

    public static ManorSCVServlet createSCV(int crystalId, ManorBuildingServlet cStation)
    {
        string prefabName = "SCVUnit";
        GameObject prefab = ResourceManager.getPrefab(prefabName);
        if(prefab == null)
        {
            return null;
        }
        // Returns null only when the prefab is missing; the spawned model must carry a UnitServlet
        // for the color change to work.
        GameObject unit = Game79Spawner.Spawn(prefab, false);
        
        UnitServlet unitS = unit.GetComponent<UnitServlet>();
        unitS.changeColor(DataStore.currentPlayer.color);
        ManorSCVServlet scvManor = unit.AddComponent<ManorSCVServlet>();
        scvManor.init(crystalId, cStation);
        return scvManor;
    }

    private void init(int crystalId, ManorBuildingServlet cStation)
    {
        relatedBuilding = cStation;
        Vector3 cStationPos = cStation.building.calPos();
        Vector3 crystalPos = Manor.calCrystalPos(crystalId);
        dist = Vector3.Distance(crystalPos, cStationPos);

        // waypoint1 stops half the station's footprint short of the station center, and waypoint2
        // stops half a crystal shard short of the crystal. For example, dist 10, footprint 2 and
        // grid size 1 put waypoint1 9 units from the crystal.
        waypoint1 = Vector3.MoveTowards(crystalPos, cStationPos, dist - cStation.building.config.buildingSizeX * GameConstants.MANOR_GRID_SIZE / 2f);
        waypoint2 = Vector3.MoveTowards(cStationPos, crystalPos, dist - Manor.CRYSTAL_SHARD_SIZE * GameConstants.MANOR_GRID_SIZE / 2f);
        workType = SCVWorkType.MINING_CRYSTAL;
        moveStatus = SCVMoveStatus.STOP;
        // The span between waypoints is shorter than dist, so this speed gets the unit there
        // before the timer switches legs; dist 10 gives a speed of 6.
        speed = dist / SCV_MOVING_TIME + 1;
        statusCounter = Random.Range(0f, 0.5f);
        // The unit starts stopped at waypoint1. Because miningTime is still zero, the first stop
        // frame immediately switches it to moving toward waypoint1.
        currWaypoint = waypoint2;
        transform.position = waypoint1;
        inited = true;
    }

    public void init(Building building)
    {
        waypoint1 = building.calPos();
        workType = SCVWorkType.BUILDING;
        inited = true;
    }

    private void processRotate()
    {
        // Skips rotation when the unit is already on the waypoint, where the direction would be a
        // zero vector.
        if (Vector3.Distance(transform.position, currWaypoint) > 0.01f)
        {
            transform.forward = Vector3.RotateTowards(transform.forward, currWaypoint - transform.position, 5f, 5f);
        }        
    }

    private void processMove()
    {
        transform.position = Vector3.MoveTowards(transform.position, currWaypoint, speed * Time.deltaTime);
    }

    private void processStatus()
    {
        if (workType == SCVWorkType.MINING_CRYSTAL)
        {
            processMiningStatus();
        }
        else if (workType == SCVWorkType.BUILDING)
        {

        }
    }

    private void processMiningStatus()
    {
        statusCounter += Time.deltaTime;
        if (moveStatus == SCVMoveStatus.MOVING)
        {
            if (statusCounter >= SCV_MOVING_TIME)
            {
                statusCounter = 0;
                //change target
                if (currWaypoint == waypoint1)
                {
                    currWaypoint = waypoint2;
                    moveStatus = SCVMoveStatus.MOVING;
                    (unitServlet as SCVUnitServlet).crystal.SetActive(false);
                }
                else
                {
                    moveStatus = SCVMoveStatus.STOP;
                    (unitServlet as SCVUnitServlet).unitActionWork();
                    // Random.value lies between 0 and 1, so a stop lasts 2.5 to 5 seconds.
                    miningTime = SCV_STOP_TIME_MINING * (Random.value + 1);
                }
            }
        }
        else
        {            
            // The carried crystal appears one second into the stop.
            if (statusCounter > 1 && !(unitServlet as SCVUnitServlet).crystal.activeSelf)
            {
                (unitServlet as SCVUnitServlet).crystal.SetActive(true);
            }
            if (statusCounter >= miningTime)
            {
                statusCounter = 0;
                moveStatus = SCVMoveStatus.MOVING;
                currWaypoint = waypoint1;
            }
        }
    }
}
