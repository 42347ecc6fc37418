/*
 * Keeps a crystal station's worker units in step with its level. Once the building is ready,
 * refreshStatus spawns the missing workers through ManorSCVServlet.createSCV. The station passes
 * each logic frame on to its workers and destroys them when it is disabled. init must run first,
 * because it creates the list the other methods share.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManorCrystalStationServlet : ManorBuildingServlet
{
    private int index;
    private List<ManorSCVServlet> manorSCVList;

    private int scvCount;
    
    public ManorCrystalStationServlet()
    {
    }

    public override void init(Building building)
    {
        base.init(building);
        // The station index picks its crystal slots: worker i gets crystal id index * 4 + i, so
        // station 2 with three workers uses ids 8, 9 and 10.
        index = Manor.getCrystalStationIndexByPos(building.x, building.y);
        scvCount = scvCountByLevel();
        manorSCVList = new List<ManorSCVServlet>();
    }

    protected override void refreshStatus()
    {
        base.refreshStatus();
        if (!inited)
        {
            return;
        }

        // Stations that are new, newly placed or still being built get no workers yet.
        if (newBuilding || moveStatus == ManorBuildingMoveStatus.NEW || currentStatus == BuildingStatus.BUILDING)
        {
            return;
        }

        scvCount = scvCountByLevel();

        // Workers are only ever added here, so a list already longer than scvCount is left as it
        // is.
        if (manorSCVList.Count == scvCount)
        {
            foreach (ManorSCVServlet scv in manorSCVList)
            {
                scv.unitServlet.changeColor(DataStore.currentPlayer.color);
            }
        }
        //add new worker unit
        else if (manorSCVList.Count < scvCount)
        {
            for (int i = manorSCVList.Count; i < scvCount; i++)
            {
                ManorSCVServlet scv = ManorSCVServlet.createSCV(index * 4 + i, this);
                manorSCVList.Add(scv);
            }
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Workers are despawned before the list is cleared, so a later refresh rebuilds them from
        // zero.
        foreach (ManorSCVServlet scv in manorSCVList)
        {
            if (scv != null && scv.gameObject != null)
            {
                Game79Spawner.Destroy(scv.gameObject, false);
            }
        }
        manorSCVList.Clear();
    }

    public override void onManorLogicFrame()
    {
        base.onManorLogicFrame();
        foreach (ManorSCVServlet scv in manorSCVList)
        {
            scv.onManorLogicFrame();
        }        
    }


    /// <summary>
    /// The count rises by one every ten levels and is capped at four: level 9 gives 1, level 25
    /// gives 3, and level 30 or more gives 4. Without a building it is 0.
    /// </summary>
    private int scvCountByLevel()
    {
        if (building == null)
        {
            return 0;
        }
        
        if (building.level >= 30)
        {
            return 4;
        }
        else if (building.level >= 20)
        {
            return 3;;
        }
        else if (building.level >= 10)
        {
            return 2;
        }
        return 1;
        
    }
}
