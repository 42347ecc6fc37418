using System;
using System.Collections.Generic;
using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// The player's own base of the hot-loaded side (IManorManager), added by ManorManager.createInstance:
/// the buildings of the player's manor on the unit layer, the camera over the view point, selection,
/// placing a new building on the 40 x 40 grid and moving one, the base HUD (ManorUI), and the depots
/// and maps opened from the base. A blank scene has no SceneBackground and no geysers: the base then
/// lays its own ground, and goes without the geyser models.
/// </summary>
public class DynManorManager : MonoBehaviour, IManorManager
{
	/// <summary>
	/// Seconds a building must be held down before every building shows its tag.
	/// </summary>
	private static readonly float LONG_PRESS_TIME = 1f;
	/// <summary>
	/// Seconds a system announcement stays on the HUD.
	/// </summary>
	private static readonly float ANNOUNCE_TIME = 10f;

	public Transform m_viewPoint { get; set; }
	public Transform m_unitLayer { get; set; }
	public Transform m_gridLayer { get; set; }
	public SceneBackground background { get; set; }

	public int gasStationCount { get; private set; }
	public int cryStationCount { get; private set; }
	public DefendCpgEntrance defCpgIcon { get; private set; }
	public ManorUI mui { get; private set; }
	public BuildingMoveArrows bmArrows { get; set; }
	public ManorBuildingServlet commandCenter { get; set; }
	public bool needRefreshManor { get; set; }
	public ChestDepot chestDepot { get; set; }
	public Universe universe { get; set; }
	public MechDepot mechDepot { get; set; }
	public ManorStatus status { get; set; }
	public bool pressingManor { get; set; }
	public bool panningViewPoint { get; set; }

	private Manor manor;
	private List<ManorBuildingServlet> buildingList = new List<ManorBuildingServlet>();
	private ManorBuildingServlet selectedBuilding;
	/// <summary>
	/// The building being placed (not yet sent to the server), and whether it is a refinery that
	/// sits on its fixed slot.
	/// </summary>
	private ManorBuildingServlet newBuildingServlet;
	private bool newBuildingOnSlot;
	private ManorCreateStatus createStatus = ManorCreateStatus.NORMAL;
	private ManorGrid manorGrid;
	private ManorGeyser[] geyserArray;
	private bool inited = false;

	private float pressTime;
	private bool longPressing;

	private float zoom = 1.2f;
	private int viewPointGridX;
	private int viewPointGridZ;
	private float viewPointXSpeed;
	private float viewPointZSpeed;
	private Vector3 lastViewPointPosition;

	public ManorUI getManorUI()
	{
		return mui;
	}

	public ManorBuildingServlet getSelectedBuilding()
	{
		return selectedBuilding;
	}

	public ManorCreateStatus getCreateStatus()
	{
		return createStatus;
	}

	/// <summary>
	/// Builds the base from the player's manor, opens the HUD and puts the camera over the command
	/// center.
	/// </summary>
	public void init()
	{
		manor = DataStore.currentPlayer.manor;
		status = ManorStatus.NORMAL;
		mui = UIUtil.createComponentUI("ManorUI") as ManorUI;
		defCpgIcon = UIUtil.createComponentUI("DefendCpgEntrance", GameRoot.screen) as DefendCpgEntrance;
		geyserArray = ManorGeyser.getGeysers();

		GameObject grid = ResourceManager.createGameObjectFromPrefab("ManorGrid");
		grid.transform.parent = m_gridLayer;
		grid.transform.localPosition = Vector3.zero;
		manorGrid = grid.GetComponent<ManorGrid>();
		grid.SetActive(false);

		refreshManor();
		if (commandCenter != null)
		{
			focusCameraOnPoint(commandCenter.transform.position);
		}
		else
		{
			focusCameraOnPoint(GameConstants.getPositionFromGrid(manor.width / 2f, 0, manor.height / 2f));
		}

		if (background == null)
		{
			background = SceneBackground.layGround(manor);
		}
		TapGesture tap = background.gameObject.AddComponent<TapGesture>();
		tap.Tapped += onBackgroundTapped;
		addViewGestures(background.gameObject);
		addViewGestures(m_unitLayer.gameObject);

		inited = true;
	}

	/// <summary>
	/// A pan moves the view point and a pinch zooms it, on the ground and on the unit layer alike.
	/// </summary>
	private void addViewGestures(GameObject go)
	{
		PanGesture pan = go.AddComponent<PanGesture>();
		pan.Panned += onBackgroundPan;
		pan.PanStarted += onBackgroundPanStart;
		pan.PanCompleted += onBackgroundPanComplete;
		ScaleGesture scale = go.AddComponent<ScaleGesture>();
		scale.Scaled += onBackgroundScale;
	}

	/// <summary>
	/// Runs the buildings' logic, the long press, the camera's drift after a pan and the grid
	/// overlay.
	/// </summary>
	void Update()
	{
		// A manager that ManorManager has let go of (logout) does nothing more.
		if (!inited || ManorManager.getInstance() != (IManorManager)this)
		{
			return;
		}
		if (needRefreshManor)
		{
			refreshManor();
		}

		foreach (ManorBuildingServlet bbs in buildingList.ToArray())
		{
			if (bbs != null)
			{
				bbs.onManorLogicFrame();
			}
		}
		if (newBuildingServlet != null)
		{
			newBuildingServlet.onManorLogicFrame();
		}

		if (pressingManor)
		{
			pressTime += Time.deltaTime;
			longPressing = pressTime >= LONG_PRESS_TIME;
		}

		// While panning the view point's speed is sampled; after release it decays by 1/1.05 a
		// frame and stops below 1 unit per second.
		if (panningViewPoint)
		{
			if (Time.deltaTime > 0)
			{
				viewPointXSpeed = (m_viewPoint.position.x - lastViewPointPosition.x) / Time.deltaTime;
				viewPointZSpeed = (m_viewPoint.position.z - lastViewPointPosition.z) / Time.deltaTime;
			}
			lastViewPointPosition = m_viewPoint.position;
		}
		else if (viewPointXSpeed != 0f || viewPointZSpeed != 0f)
		{
			viewPointXSpeed = viewPointXSpeed / 1.05f;
			viewPointZSpeed = viewPointZSpeed / 1.05f;
			if (Mathf.Abs(viewPointXSpeed) < 1f) viewPointXSpeed = 0f;
			if (Mathf.Abs(viewPointZSpeed) < 1f) viewPointZSpeed = 0f;
			m_viewPoint.position = new Vector3(m_viewPoint.position.x + viewPointXSpeed * Time.deltaTime, 0, m_viewPoint.position.z + viewPointZSpeed * Time.deltaTime);
			refreshCamera();
		}

		refreshGrid();
	}

	/// <summary>
	/// The base's HUD and its items on the screen overlay go with the base; a base that a scene
	/// change took is no longer ManorManager's.
	/// </summary>
	void OnDestroy()
	{
		if (ManorManager.getInstance() == (IManorManager)this)
		{
			ManorManager.destroyInstance();
		}
		if (mui != null)
		{
			Destroy(mui.gameObject);
		}
		if (defCpgIcon != null)
		{
			Destroy(defCpgIcon.gameObject);
		}
		if (bmArrows != null)
		{
			Destroy(bmArrows.gameObject);
		}
		GameRoot.screen.SetActive(true);
	}

	/// <summary>
	/// The grid shows while a building is placed or selected: allowed or blocked for a new or
	/// dragged one, plain for a movable one, greyed for one that cannot move.
	/// </summary>
	private void refreshGrid()
	{
		ManorBuildingServlet bbs = newBuildingServlet != null ? newBuildingServlet : selectedBuilding;
		manorGrid.gameObject.SetActive(bbs != null);
		if (bbs == null)
		{
			return;
		}
		if (bbs == newBuildingServlet)
		{
			manorGrid.setStatus(createStatus == ManorCreateStatus.ALLOW ? ManorGrid.STATUS_ALLOW : ManorGrid.STATUS_NOT_ALLOW);
		}
		else if (bbs.moveStatus == ManorBuildingMoveStatus.BLOCKED)
		{
			manorGrid.setStatus(ManorGrid.STATUS_NOT_ALLOW);
		}
		else
		{
			manorGrid.setStatus(bbs.canMove ? ManorGrid.STATUS_NONE : ManorGrid.STATUS_NONE_NOT_ALLOW);
		}
	}

	#region buildings

	/// <summary>
	/// Brings the building objects in line with the manor's buildings: new ones are added, gone
	/// ones removed, the others refreshed; the refineries are counted and the geysers under gas
	/// refineries hidden.
	/// </summary>
	private void refreshManor()
	{
		needRefreshManor = false;
		Building[] buildings = manor.buildings;
		foreach (ManorBuildingServlet bbs in buildingList.ToArray())
		{
			if (Array.IndexOf(buildings, bbs.building) < 0)
			{
				removeBuilding(bbs);
			}
		}

		gasStationCount = 0;
		cryStationCount = 0;
		foreach (ManorGeyser geyser in geyserArray)
		{
			geyser.gameObject.SetActive(true);
		}
		foreach (Building building in buildings)
		{
			ManorBuildingServlet bbs = addBuilding(building);
			if (bbs.unitServlet is CommandCenter)
			{
				commandCenter = bbs;
			}
			else if (bbs.unitServlet is GasStation)
			{
				int index = slotIndex(Manor.GAS_GEYSER_GRIDPOS_ARRAY, building.x, building.y);
				if (index >= 0 && index < geyserArray.Length)
				{
					geyserArray[index].gameObject.SetActive(false);
				}
				gasStationCount++;
			}
			else if (bbs.unitServlet is CrystalStation)
			{
				cryStationCount++;
			}
		}
	}

	/// <summary>
	/// A building that already has its object is refreshed; one whose prefab changed (advanced) is
	/// made again.
	/// </summary>
	private ManorBuildingServlet addBuilding(Building building)
	{
		foreach (ManorBuildingServlet bbs in buildingList)
		{
			if (bbs.building == building)
			{
				if (bbs.m_prefabName == building.config.prefab)
				{
					bbs.refresh();
					return bbs;
				}
				removeBuilding(bbs);
				break;
			}
		}
		ManorBuildingServlet bbs2 = initUnitObject(building);
		bbs2.transform.parent = m_unitLayer;
		bbs2.init(building);
		buildingList.Add(bbs2);
		return bbs2;
	}

	private void removeBuilding(ManorBuildingServlet bbs)
	{
		if (bbs == selectedBuilding)
		{
			unSelectBuilding();
		}
		buildingList.Remove(bbs);
		bbs.unitServlet.changeMaterial(null);
		Game79Spawner.Destroy(bbs.gameObject);
	}

	/// <summary>
	/// Spawns the building's prefab in the player's colour and adds the servlet its kind needs.
	/// </summary>
	public ManorBuildingServlet initUnitObject(Building building)
	{
		GameObject prefab = ResourceManager.loadPrefab(building.config.prefab);
		GameObject obj = Game79Spawner.Spawn(prefab);
		obj.GetComponent<UnitServlet>().changeColor(DataStore.currentPlayer.color);

		if (building.config.getLabel() == "BC_MECH_GARRISON")
		{
			return obj.AddComponent<ManorMechPlaceholder>();
		}
		if (building.config.getLabel() == "BC_CRYSTAL_REFINERY_STATION")
		{
			return obj.AddComponent<ManorCrystalStationServlet>();
		}
		return obj.AddComponent<ManorBuildingServlet>();
	}

	public ManorBuildingServlet getBuildingByConfigLabel(string cLabel)
	{
		foreach (ManorBuildingServlet bbs in buildingList)
		{
			if (bbs.building.config.getLabel() == cLabel)
			{
				return bbs;
			}
		}
		return null;
	}

	public void changePlayerColor(Color color)
	{
		DataStore.currentPlayer.color = color;
		foreach (ManorBuildingServlet bbs in buildingList)
		{
			bbs.unitServlet.changeColor(color);
		}
	}

	/// <summary>
	/// A finished job: the building plays its completion (exp and label) and the manor is read
	/// again for its new state.
	/// </summary>
	public void workComplete(double buildingID, int exp, BuildingStatus bs)
	{
		foreach (ManorBuildingServlet bbs in buildingList)
		{
			if (bbs.building.getId() == buildingID)
			{
				bbs.workingComplete = bs;
				bbs.workingExp = exp;
			}
		}
		ManorAction.viewManor(manor.getStringId(), viewManorCallback);
	}

	/// <summary>
	/// Plays the completion flash on the base only, one at a time; false tells the building to try
	/// again later.
	/// </summary>
	public bool showBuildingAnimation(ManorBuildingServlet mbs, float time = 1)
	{
		if (status != ManorStatus.NORMAL || mbs.unitServlet.buildingAnimationStep != 0)
		{
			return false;
		}
		mbs.unitServlet.startBuildingAnimation(0, time);
		return true;
	}

	public void viewManorCallback(Result res)
	{
		needRefreshManor = true;
	}

	public void advanceBuilding(string buildingId, string abLabel, bool buyLack = false)
	{
		BuildingAction.advanceBuilding(buildingId, abLabel, buyLack ? "true" : "false", advanceBuildingCallback);
	}

	public void advanceBuildingCallback(Result res)
	{
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.startBuilding, -1);
		needRefreshManor = true;
	}

	public void moveBuildingCallback(Result res)
	{
		needRefreshManor = true;
	}

	/// <summary>
	/// The guild's daily support, when the player has some left to take.
	/// </summary>
	public void checkAllianceGift()
	{
		Player player = DataStore.currentPlayer;
		if (player.alliance != null && player.allianceData != null && player.allianceData.restTakeBssRewardTimes > 0)
		{
			AllianceAction.takeDailyAllianceBssReward(allianceGiftCallback);
		}
	}

	private void allianceGiftCallback(Result r)
	{
		MissionAwardUI missionAwardUI = UIUtil.createComponentUI("MissionAwardUI") as MissionAwardUI;
		missionAwardUI.setShowChestData(r, StringConstants.ALLIANCE_DAILY_GOODS, "huo_de_jiang_li");
		UIUtil.addBGCB(missionAwardUI.gameObject, missionAwardUI.fanhui);
	}

	/// <summary>
	/// A system announcement shows on the HUD for a while.
	/// </summary>
	public void addAnnounce(ChatMessage chatMessage)
	{
		if (chatMessage.type != 2)
		{
			return;
		}
		mui.systemAnnounceLabel.text = chatMessage.parseSystemAnnounce();
		mui.CancelInvoke("clearAnnouncement");
		mui.Invoke("clearAnnouncement", ANNOUNCE_TIME);
	}

	#endregion

	#region selection and placement

	public void selectBuilding(ManorBuildingServlet selectedBuilding)
	{
		if (selectedBuilding == this.selectedBuilding)
		{
			return;
		}
		unSelectBuilding();
		if (selectedBuilding == null)
		{
			return;
		}
		this.selectedBuilding = selectedBuilding;
		selectedBuilding.buildingSelectStatus = BuildingSelectStatus.SELECTED;
		selectedBuilding.setSelected(true);
		// The building moves itself while dragged; the manager checks where it would go down.
		selectedBuilding.GetComponent<PanGesture>().Panned += onPan;
		if (selectedBuilding.canMove)
		{
			bmArrows = BuildingMoveArrows.CreateArrow(selectedBuilding);
		}
	}

	public void unSelectBuilding()
	{
		if (selectedBuilding == null)
		{
			return;
		}
		selectedBuilding.buildingSelectStatus = BuildingSelectStatus.NONE;
		selectedBuilding.setSelected(false);
		selectedBuilding = null;
		if (bmArrows != null)
		{
			Destroy(bmArrows.gameObject);
			bmArrows = null;
		}
	}

	public void unselectAllBuilding()
	{
		foreach (ManorBuildingServlet bbs in buildingList)
		{
			if (bbs.buildingSelectStatus == BuildingSelectStatus.SELECTED && bbs != selectedBuilding)
			{
				bbs.buildingSelectStatus = BuildingSelectStatus.NONE;
				bbs.setSelected(false);
			}
		}
		unSelectBuilding();
	}

	/// <summary>
	/// A new building starts under the view point; it is placed once confirmed.
	/// </summary>
	public void createNewBuilding(BuildingConfig bc)
	{
		int x = Mathf.Clamp(viewPointGridX - bc.buildingSizeX / 2, 0, manor.width - bc.buildingSizeX);
		int z = Mathf.Clamp(viewPointGridZ - bc.buildingSizeZ / 2, 0, manor.height - bc.buildingSizeZ);
		startNewBuilding(bc, x, z, false);
	}

	/// <summary>
	/// A gas refinery goes on the first geyser without one.
	/// </summary>
	public void createNewGasStation(BuildingConfig bc)
	{
		createOnFreeSlot(bc, Manor.GAS_GEYSER_GRIDPOS_ARRAY);
	}

	/// <summary>
	/// A crystal refinery goes on the first refinery slot by the crystals without one.
	/// </summary>
	public void createNewCrystalStation(BuildingConfig bc)
	{
		createOnFreeSlot(bc, Manor.CRYSTAL_STATION_GRIDPOS_ARRAY);
	}

	private void createOnFreeSlot(BuildingConfig bc, Vector2[] slots)
	{
		foreach (Vector2 slot in slots)
		{
			bool taken = false;
			foreach (ManorBuildingServlet bbs in buildingList)
			{
				if (bbs.building.x == (int)slot.x && bbs.building.y == (int)slot.y)
				{
					taken = true;
				}
			}
			if (!taken)
			{
				startNewBuilding(bc, (int)slot.x, (int)slot.y, true);
				focusCameraOnPoint(newBuildingServlet.transform.position);
				return;
			}
		}
		TipUtil.createInfoTip(StringConstants.CANT_BUILD_MORE);
	}

	private void startNewBuilding(BuildingConfig bc, int x, int z, bool onSlot)
	{
		cancelBuildNewBuilding();
		unSelectBuilding();

		Building building = new Building();
		building.config = bc;
		building.manor = manor;
		building.player = DataStore.currentPlayer;
		building.level = 1;
		building.status = (int)BuildingStatus.NORMAL;
		building.x = x;
		building.y = z;

		ManorBuildingServlet bbs = initUnitObject(building);
		bbs.transform.parent = m_unitLayer;
		bbs.newBuilding = true;
		bbs.init(building);
		newBuildingServlet = bbs;
		newBuildingOnSlot = onSlot;
		selectBuilding(bbs);
		tryBuildingDown(bbs, onSlot);
	}

	/// <summary>
	/// Places the new building where it stands: refused on an occupied cell, else asked of the
	/// server (buying any missing resources, which the shop already offered).
	/// </summary>
	public void confirmBuildNewBuilding()
	{
		if (newBuildingServlet == null)
		{
			return;
		}
		if (!tryBuildingDown(newBuildingServlet, newBuildingOnSlot))
		{
			TipUtil.createInfoTip(StringConstants.CAN_NOT_BUILD_HERE);
			return;
		}
		BuildingConfig bc = newBuildingServlet.building.config;
		bool buyLack = false;
		foreach (BaseRequirement req in bc.requirementList)
		{
			if (req is PlayerAttributeReq && req.currentValue < req.value)
			{
				buyLack = true;
			}
		}
		BuildingAction.createNewBuilding(bc.getLabel(), newBuildingServlet.tempBuildingPosX.ToString(), newBuildingServlet.tempBuildingPosZ.ToString(), "0", buyLack ? "true" : "false", "false", buildBuildingCallback);
	}

	public void cancelBuildNewBuilding()
	{
		if (newBuildingServlet == null)
		{
			return;
		}
		if (newBuildingServlet == selectedBuilding)
		{
			unSelectBuilding();
		}
		newBuildingServlet.unitServlet.changeMaterial(null);
		Game79Spawner.Destroy(newBuildingServlet.gameObject);
		newBuildingServlet = null;
		createStatus = ManorCreateStatus.NORMAL;
	}

	/// <summary>
	/// The server built it: the placeholder goes and the new building joins the manor.
	/// </summary>
	public void buildBuildingCallback(Result res)
	{
		cancelBuildNewBuilding();
		List<Building> buildings = new List<Building>(manor.buildings);
		foreach (object o in res.objects)
		{
			Building building = o as Building;
			if (building != null && !buildings.Contains(building))
			{
				buildings.Add(building);
			}
		}
		manor.buildings = buildings.ToArray();
		needRefreshManor = true;
		GameRoot.cameraSound.playAudio(GameRoot.cameraSound.startBuilding, -1);
	}

	/// <summary>
	/// Puts the building down where it was dragged. A new one only learns whether it may go there;
	/// a moved one goes back to its cell when it may not, else the move is sent.
	/// </summary>
	public bool tryBuildingDown(ManorBuildingServlet bbs, bool isKuangChang = false)
	{
		bool allowed = canPlace(bbs, isKuangChang);
		if (bbs == newBuildingServlet)
		{
			bbs.moveStatus = allowed ? ManorBuildingMoveStatus.NEW : ManorBuildingMoveStatus.BLOCKED;
			createStatus = allowed ? ManorCreateStatus.ALLOW : ManorCreateStatus.NOT_ALLOW;
			return allowed;
		}
		bbs.moveStatus = ManorBuildingMoveStatus.NORMAL;
		if (!allowed)
		{
			bbs.restoreTempPos();
			bbs.restorePosition();
			return false;
		}
		if (bbs.tempBuildingPosX != bbs.building.x || bbs.tempBuildingPosZ != bbs.building.y)
		{
			BuildingAction.moveBuilding(bbs.building.getStringId(), bbs.tempBuildingPosX.ToString(), bbs.tempBuildingPosZ.ToString(), moveBuildingCallback);
		}
		return true;
	}

	/// <summary>
	/// Whether the building's cells (where it stands now) are inside the manor and free of other
	/// buildings, scenery and crystals; the geyser and refinery slots are free only to refineries.
	/// </summary>
	private bool canPlace(ManorBuildingServlet bbs, bool isKuangChang)
	{
		Rect rect = bbs.getGridRect();
		if (rect.xMin < 0 || rect.yMin < 0 || rect.xMax > manor.width || rect.yMax > manor.height)
		{
			return false;
		}
		foreach (ManorBuildingServlet other in buildingList)
		{
			if (other != bbs && overlaps(rect, other.getGridRect()))
			{
				return false;
			}
		}
		foreach (Rect obstacle in Manor.OTHER_OBSTACLE_ARRAY)
		{
			if (overlaps(rect, obstacle))
			{
				return false;
			}
		}
		foreach (Vector2 shard in Manor.CRYSTAL_SHARDS_ARRAY)
		{
			if (overlaps(rect, new Rect(shard.x, shard.y, Manor.CRYSTAL_SHARD_SIZE, Manor.CRYSTAL_SHARD_SIZE)))
			{
				return false;
			}
		}
		if (!isKuangChang)
		{
			foreach (Vector2 slot in Manor.GAS_GEYSER_GRIDPOS_ARRAY)
			{
				if (overlaps(rect, new Rect(slot.x, slot.y, Manor.GAS_GEYSER_SIZE, Manor.GAS_GEYSER_SIZE)))
				{
					return false;
				}
			}
			foreach (Vector2 slot in Manor.CRYSTAL_STATION_GRIDPOS_ARRAY)
			{
				if (overlaps(rect, new Rect(slot.x, slot.y, Manor.CRYSTAL_STATION_SIZE, Manor.CRYSTAL_STATION_SIZE)))
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Cell rects overlap when they share a cell; rects that only touch do not.
	/// </summary>
	private static bool overlaps(Rect a, Rect b)
	{
		return a.xMin < b.xMax && b.xMin < a.xMax && a.yMin < b.yMax && b.yMin < a.yMax;
	}

	private static int slotIndex(Vector2[] slots, int x, int y)
	{
		return Array.IndexOf(slots, new Vector2(x, y));
	}

	private static bool isRefinery(ManorBuildingServlet bbs)
	{
		string label = bbs.building.config.getLabel();
		return label == "BC_GAS_REFINERY_STATION" || label == "BC_CRYSTAL_REFINERY_STATION";
	}

	#endregion

	#region depots and maps

	/// <summary>
	/// The chest reveal has its own camera: the base and its HUD are hidden meanwhile.
	/// </summary>
	public void openChestDepot(bool blueprint, Result result)
	{
		if (chestDepot == null)
		{
			chestDepot = ResourceManager.createGameObjectFromPrefab("ChestDepot").GetComponent<ChestDepot>();
		}
		chestDepot.gameObject.SetActive(true);
		mui.gameObject.SetActive(false);
		GameRoot.screen.SetActive(false);
		GameRoot.mainCamera.enabled = false;
		chestDepot.camera.enabled = true;
		chestDepot.reset(blueprint, result);
	}

	public void closeChestDepot()
	{
		chestDepot.camera.enabled = false;
		chestDepot.gameObject.SetActive(false);
		GameRoot.mainCamera.enabled = true;
		GameRoot.screen.SetActive(true);
		mui.gameObject.SetActive(true);
	}

	/// <summary>
	/// The mech depot takes the main camera: with no mech it lists the player's mechs, with one it
	/// shows that mech (built anew when create) in its info panel.
	/// </summary>
	public void openMechDepot(Mech mech = null, bool create = false)
	{
		if (mechDepot == null)
		{
			mechDepot = ResourceManager.createGameObjectFromPrefab("MechDepot").GetComponent<MechDepot>();
		}
		mechDepot.gameObject.SetActive(true);
		status = ManorStatus.MECH_DEPOT;
		mui.gameObject.SetActive(false);
		GameRoot.screen.SetActive(false);
		if (mech == null)
		{
			WeaponsDepotUI depotUI = UIUtil.createComponentUI("WeaponsDepotUI", null, true) as WeaponsDepotUI;
			UIUtil.addBGCB(depotUI.gameObject, depotUI.fanhui);
			return;
		}
		WeaponInfo weaponInfo = UIUtil.createComponentUI("WeaponInfo", null, true) as WeaponInfo;
		weaponInfo.localMech = mech;
		if (mech.mechType == 6)
		{
			UIUtil.createComponentUI("SuperMechInfo", null, true);
		}
		MechAction.viewMech(mech.getStringId(), viewMechCallback);
		mechDepot.init(mech, create);
	}

	/// <summary>
	/// The mech's full data fills its info panel (and a super mech's overview).
	/// </summary>
	private void viewMechCallback(Result r)
	{
		WeaponInfo weaponInfo = UIUtil.instance.getFVUIComponent<WeaponInfo>() as WeaponInfo;
		weaponInfo.viewCallBack(r);
		SuperMechInfo superMechInfo = UIUtil.instance.getFVUIComponent<SuperMechInfo>() as SuperMechInfo;
		if (superMechInfo != null)
		{
			superMechInfo.open(false);
		}
	}

	public void closeMechDepot()
	{
		if (mechDepot != null)
		{
			mechDepot.gameObject.SetActive(false);
		}
		status = ManorStatus.NORMAL;
		GameRoot.screen.SetActive(true);
		mui.gameObject.SetActive(true);
		refreshCamera();
	}

	/// <summary>
	/// The galaxy is read once; later the universe is only shown again.
	/// </summary>
	public void openUniverse()
	{
		if (universe == null)
		{
			GalaxyAction.viewGalaxyBase(onViewGalaxyBase);
		}
		else
		{
			universe.open();
		}
	}

	public void onViewGalaxyBase(Result r)
	{
		universe = ResourceManager.createGameObjectFromPrefab("Universe").GetComponent<Universe>();
		universe.init(r.objects[0] as Galaxy);
	}

	public void openCampaignMap(string campaignLabel = null, int campaignBlockIndex = 0, int lastDifficulty = 0)
	{
		status = ManorStatus.CAMPAIGN_MAP;
		CampaignMapUI ui = UIUtil.createComponentUI("CampaignMapUI", null, true) as CampaignMapUI;
		ui.init(campaignLabel, campaignBlockIndex, lastDifficulty);
	}

	public void closeCampaignMap()
	{
		CampaignMapUI ui = UIUtil.instance.getFVUIComponent<CampaignMapUI>() as CampaignMapUI;
		if (ui != null)
		{
			UIUtil.removeUI(ui.gameObject);
		}
		status = ManorStatus.NORMAL;
	}

	/// <summary>
	/// The timed defence campaigns, as the base's entrance to them opens them.
	/// </summary>
	public void onClickViewDefendCampaign(object sender, EventArgs e)
	{
		defCpgIcon.OnClick();
	}

	#endregion

	#region camera and touches

	public void focusCameraOnPoint(Vector3 point)
	{
		m_viewPoint.position = new Vector3(point.x, 0, point.z);
		refreshCamera();
	}

	public ManorBuildingServlet focusCameraOnBuilding(string label)
	{
		ManorBuildingServlet bbs = getBuildingByConfigLabel(label);
		if (bbs != null)
		{
			focusCameraOnPoint(bbs.transform.position);
		}
		return bbs;
	}

	/// <summary>
	/// Keeps the view point inside the manor and puts the camera above and behind it, at
	/// (-50, 70, -50) / zoom.
	/// </summary>
	private void refreshCamera()
	{
		float viewPointX = Mathf.Clamp(m_viewPoint.position.x, 0, manor.width * GameConstants.MANOR_GRID_SIZE);
		float viewPointZ = Mathf.Clamp(m_viewPoint.position.z, 0, manor.height * GameConstants.MANOR_GRID_SIZE);
		m_viewPoint.position = new Vector3(viewPointX, m_viewPoint.position.y, viewPointZ);

		GameRoot.mainCamera.transform.position = new Vector3(viewPointX - 50f / zoom, m_viewPoint.position.y + 70f / zoom, viewPointZ - 50f / zoom);
		GameRoot.mainCamera.transform.LookAt(m_viewPoint);

		viewPointGridX = (int)(viewPointX / GameConstants.MANOR_GRID_SIZE);
		viewPointGridZ = (int)(viewPointZ / GameConstants.MANOR_GRID_SIZE);
	}

	/// <summary>
	/// Zoom follows the pinch, kept between 1 and 1.5.
	/// </summary>
	public void onBackgroundScale(object sender, EventArgs e)
	{
		zoom = Mathf.Clamp(zoom * (sender as ScaleGesture).LocalDeltaScale, 1f, 1.5f);
		refreshCamera();
	}

	public void onBackgroundPanStart(object sender, EventArgs e)
	{
		panningViewPoint = true;
	}

	public void onBackgroundPanComplete(object sender, EventArgs e)
	{
		panningViewPoint = false;
	}

	/// <summary>
	/// The ground follows the finger along the diagonal axes (screen y at 0.1, screen x at 0.05),
	/// unless a building is being dragged.
	/// </summary>
	public void onBackgroundPan(object sender, EventArgs e)
	{
		if (selectedBuilding != null && selectedBuilding.isPanning)
		{
			return;
		}
		PanGesture pan = sender as PanGesture;
		float deltaX = pan.ScreenPosition.x - pan.PreviousScreenPosition.x;
		float deltaY = pan.ScreenPosition.y - pan.PreviousScreenPosition.y;
		float worldDeltaX = deltaX * 0.05f + deltaY * 0.1f;
		float worldDeltaZ = -deltaX * 0.05f + deltaY * 0.1f;
		m_viewPoint.position = new Vector3(m_viewPoint.position.x - worldDeltaX, 0, m_viewPoint.position.z - worldDeltaZ);
		refreshCamera();
	}

	/// <summary>
	/// A tap on the ground drops the selection (not while a new building is placed).
	/// </summary>
	public void onBackgroundTapped(object sender, EventArgs e)
	{
		if (createStatus == ManorCreateStatus.NORMAL)
		{
			unSelectBuilding();
		}
	}

	public bool isLongPressing()
	{
		return longPressing;
	}

	public void onPressed(object sender, EventArgs e)
	{
		pressingManor = true;
		pressTime = 0;
	}

	public void onReleased(object sender, EventArgs e)
	{
		pressingManor = false;
		longPressing = false;
	}

	/// <summary>
	/// A tapped building becomes the selected one; taps on others wait while a new building is
	/// placed.
	/// </summary>
	public void onTapped(object sender, EventArgs e)
	{
		if (createStatus != ManorCreateStatus.NORMAL)
		{
			return;
		}
		selectBuilding((sender as Component).GetComponent<ManorBuildingServlet>());
	}

	/// <summary>
	/// A drag is not a press.
	/// </summary>
	public void onPanStart(object sender, EventArgs e)
	{
		pressingManor = false;
		longPressing = false;
	}

	/// <summary>
	/// While the selected building is dragged it shows whether it may go down there.
	/// </summary>
	public void onPan(object sender, EventArgs e)
	{
		if (selectedBuilding == newBuildingServlet)
		{
			tryBuildingDown(selectedBuilding, newBuildingOnSlot);
		}
		else
		{
			selectedBuilding.moveStatus = canPlace(selectedBuilding, isRefinery(selectedBuilding)) ? ManorBuildingMoveStatus.NORMAL : ManorBuildingMoveStatus.BLOCKED;
		}
	}

	public void onPanComplete(object sender, EventArgs e)
	{
		if (selectedBuilding == newBuildingServlet)
		{
			tryBuildingDown(selectedBuilding, newBuildingOnSlot);
		}
		else
		{
			tryBuildingDown(selectedBuilding, isRefinery(selectedBuilding));
		}
	}

	#endregion
}
