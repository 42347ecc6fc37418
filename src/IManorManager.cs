/*
 * Contract for the manor screen manager. It exposes scene transforms, UI, the background and
 * depots, and handles touch gestures through (object sender, EventArgs e) handlers for scale, pan,
 * tap and press. It creates, moves, advances and selects buildings, and receives server Result
 * callbacks for those actions. It also opens and closes the chest depot, mech depot, universe and
 * campaign map, and points the camera at buildings or points.
 */
using UnityEngine;
using System;

public interface IManorManager
{
    Transform m_viewPoint { get; set; }
    Transform m_unitLayer { get; set; }
    Transform m_gridLayer { get; set; }
    SceneBackground background { get; set; }
    /// <summary>
    /// This matches Component's gameObject property, so a MonoBehaviour implementor satisfies it
    /// without extra code.
    /// </summary>
    GameObject gameObject { get; }
    int gasStationCount { get; }
    int cryStationCount { get; }
    DefendCpgEntrance defCpgIcon { get; }
    ManorUI mui { get; }
    BuildingMoveArrows bmArrows { get; set; }
    /// <summary>
    /// getManorUI returns the same type as the mui property.
    /// </summary>
    ManorUI getManorUI();
    ManorBuildingServlet getSelectedBuilding();

    ManorCreateStatus getCreateStatus();

    void viewManorCallback(Result res);
    [HideInInspector]
    ManorBuildingServlet commandCenter { get; set; }
    /// <summary>
    /// The gesture handlers use the standard .NET event handler signature, so they can be
    /// subscribed directly to events that pass EventArgs.
    /// </summary>
    void onBackgroundScale(object sender, EventArgs e);
    void onBackgroundPanStart(object sender, EventArgs e);
    void onBackgroundPanComplete(object sender, EventArgs e);
    void onBackgroundPan(object sender, EventArgs e);
    void onBackgroundTapped(object sender, EventArgs e);

    bool isLongPressing();
    void onPressed(object sender, EventArgs e);
    void onReleased(object sender, EventArgs e);

    void onPanStart(object sender, EventArgs e);

    void onPan(object sender, EventArgs e);

    void onPanComplete(object sender, EventArgs e);

    void buildBuildingCallback(Result res);

    void init();
    void advanceBuildingCallback(Result res);

    bool needRefreshManor { get; set; }

    void moveBuildingCallback(Result res);

    /// <summary>
    /// Both methods take no arguments, so any pending building, such as one started by
    /// createNewBuilding, must be kept by the implementor.
    /// </summary>
    void cancelBuildNewBuilding();
    void confirmBuildNewBuilding();

    /// <summary>
    /// buyLack defaults to false.
    /// </summary>
    void advanceBuilding(string buildingId, string abLabel, bool buyLack = false);

    void checkAllianceGift();

    void addAnnounce(ChatMessage chatMessage);

    void createNewBuilding(BuildingConfig bc);

    void createNewGasStation(BuildingConfig bc);
    void createNewCrystalStation(BuildingConfig bc);
    void onTapped(object sender, EventArgs e);

    void unselectAllBuilding();

    void unSelectBuilding();

    bool tryBuildingDown(ManorBuildingServlet bbs, bool isKuangChang = false);

    void selectBuilding(ManorBuildingServlet selectedBuilding);

    ChestDepot chestDepot { get; set; }

    void openChestDepot(bool blueprint, Result result);

    void closeChestDepot();

    Universe universe { get; set; }

    void openUniverse();

    void onViewGalaxyBase(Result r);

    ManorStatus status { get; set; }

    MechDepot mechDepot { get; set; }

    /// <summary>
    /// Both parameters are optional: mech defaults to null and create defaults to false.
    /// </summary>
    void openMechDepot(Mech mech = null, bool create = false);

    void closeMechDepot();

    void closeCampaignMap();

    /// <summary>
    /// campaignLabel defaults to null, and the block index and difficulty default to 0, so
    /// openCampaignMap() can be called with no arguments.
    /// </summary>
    void openCampaignMap(string campaignLabel = null, int campaignBlockIndex = 0, int lastDifficulty = 0);

    ManorBuildingServlet initUnitObject(Building building);

    void changePlayerColor(Color color);

    void workComplete(double buildingID, int exp, BuildingStatus bs);

    /// <summary>
    /// time defaults to 1, and the method returns a bool.
    /// </summary>
    bool showBuildingAnimation(ManorBuildingServlet mbs, float time = 1);

    /// <summary>
    /// These settable flags hold press and pan state next to isLongPressing, for the gesture
    /// handlers on this interface.
    /// </summary>
    bool pressingManor { get; set; }
    bool panningViewPoint { get; set; }

    /// <summary>
    /// Both label lookups return a ManorBuildingServlet; focusCameraOnPoint takes a world position
    /// instead.
    /// </summary>
    ManorBuildingServlet focusCameraOnBuilding(string label);
    void focusCameraOnPoint(Vector3 point);
    ManorBuildingServlet getBuildingByConfigLabel(string cLabel);

    void onClickViewDefendCampaign(object sender, EventArgs e);
}
