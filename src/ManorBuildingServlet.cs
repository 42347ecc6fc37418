/*
 * Drives one building on the player's manor map: its touch input, its drag-to-move placement on
 * the grid, its on-screen tag and icons, and its harvest and build-progress visuals. OnEnable
 * attaches the tap, press and release gestures and a trigger collider, and init binds the Building
 * data and places the object. After that, each onManorLogicFrame turns the turret, calls
 * refreshStatus and moves the UI overlays to follow the building. refreshStatus caches the last
 * status, move state, selection, attack range and harvest flag, and rebuilds materials, the
 * construction crane and the range indicator only when one of them changes. Selecting the building
 * adds a pan gesture whose handlers write a candidate grid position into the temp fields. Every
 * world position is computed from those temp fields.
 */
using System;
using System.Linq;
using UnityEngine;
using TouchScript.Gestures;


public  class ManorBuildingServlet :ManorUnitServlet
{
	/// <summary>
	/// Base object sized to the building's footprint in init and destroyed in OnDisable.
	/// </summary>
	private GameObject buildingBase;

	protected Building m_building;

	public Building building
	{
		get
		{
			return m_building;
		}

		protected set
		{
			m_building = value;
		}
	}
	
	/// <summary>
	/// Marks that rotateTurret has not run yet; on its first call the interval becomes one second.
	/// </summary>
	private float randomInterval = -100f;
	
	#region Mannor

	/// <summary>
	/// True between PanStarted and PanCompleted; onManorLogicFrame shows the grid outline only
	/// while it is set.
	/// </summary>
	public bool isPanning {get;private set;}
	/// <summary>
	/// Grid cell under the finger when the pan started, together with the building's temp cell at
	/// that moment; panHandler measures the drag from these.
	/// </summary>
	private int orgX;
	private int orgZ;
	private int orgGridX;
	private int orgGridZ;
	/// <summary>
	/// Candidate grid position used for drawing and dragging. restoreTempPos resets it from the
	/// building's saved x/y, so it can differ from the data until a move is committed.
	/// </summary>
	public int tempBuildingPosX;
	public int tempBuildingPosZ;
	public int tempBuildingPosY;
	
	private Quaternion mannorTurretRandomQuaternion;

	
	/// <summary>
	/// While true, no tag is shown, no level-up icon is created and no countdown polling happens.
	/// </summary>
	public bool newBuilding = false;


	
	private BuildingSelectStatus m_buildingSelectStatus;
	/// <summary>
	/// Snapshot of the selection state taken by refreshStatus, so changes to the property below can
	/// be detected.
	/// </summary>
	public BuildingSelectStatus currentBuildingSelectStatus;
	
	
	private GameObject gridLine = null;

	
	/// <summary>
	/// Selecting attaches the pan gesture and its handlers. Any other value removes the gesture and
	/// hides the grid outline, so only a selected building can be dragged.
	/// </summary>
	public BuildingSelectStatus buildingSelectStatus
	{
		get{
			return this.m_buildingSelectStatus;
		}
		set{
			this.m_buildingSelectStatus = value;
			if (value == BuildingSelectStatus.SELECTED)
			{
				addPanGesture();
			}
			else
			{
				removePanGesture();
			}
		}
	}
	

	private float gatherAmount = 0;
	private ParticleSystem upgradeArrow;

	/// <summary>
	/// Last move status that refreshStatus acted on. moveStatus is the requested one, and a
	/// difference between them triggers a visual refresh.
	/// </summary>
	protected ManorBuildingMoveStatus currentMoveStatus = ManorBuildingMoveStatus.NONE;
	
	public ManorBuildingMoveStatus moveStatus = ManorBuildingMoveStatus.NONE;
	
	/// <summary>
	/// Set to the kind of work that just finished; onManorLogicFrame shows the completion effects
	/// once and then resets it to NORMAL.
	/// </summary>
	public BuildingStatus workingComplete = BuildingStatus.NORMAL;
	
	public bool canMove
	{
		get
		{
			return building.config.moveAble;
		}
	}
	



	/// <summary>
	/// Shared by all instances and loaded from Resources on first use by the static getters.
	/// </summary>
	private static Material greenTransferMaterial;

	private static Material redTransferMaterial;
	
	private static Material blueTransferentMat;

	//建造中塔吊
	private BuildingAssembly assembly;

	//显示建筑tag
	private BuildingTag buildingTag;

	private BuildingLvUpIcon buildingLvUpIcon;

	/// <summary>
	/// Values from the last refreshStatus change pass, compared on every frame to detect changes.
	/// </summary>
	private float currentAttackRange = 0;
	
	private bool currentCanHarvest = false;
	
	/// <summary>
	/// fixedTime of the last server view request, used to space countdown polls at least two
	/// seconds apart.
	/// </summary>
	private float lastRefreshBuildingTime = 0;
	
	private float refreshInterval = 0;
	
	private UILabel workingLabel;

	public int workingExp = 0;

	private BuildingResource resourceModel;

	/// <summary>
	/// Screen position of the HP bar, updated only while the tag is active. Fly items and popups
	/// start from it.
	/// </summary>
	private Vector2 screenPosition = new Vector2();

	private void Start()
	{
		doStart();
		// Unity runs Start after the first OnEnable, so this replaces the NONE set there.
		currentStatus = BuildingStatus.NORMAL;
	}
	
	override public void OnDisable()
	{
		// Detaches input first, then destroys every overlay and helper object this component
		// created, clearing each reference so a later enable rebuilds them.
		removeTapScript();
		
		if (buildingTag != null)
		{
			buildingTag.gameObject.SetActive(false);
			// The tag is destroyed here together with its game object.
			GameObject.Destroy(buildingTag.gameObject);
			buildingTag = null;
		}

		if (buildingLvUpIcon != null)
		{
			GameObject.Destroy(buildingLvUpIcon.gameObject);
			buildingLvUpIcon = null;
		}

		if (assembly != null)
		{
			Game79Spawner.Destroy(assembly.gameObject);
			assembly = null;
		}

		if (upgradeArrow != null)
		{
			Game79Spawner.Destroy(upgradeArrow.gameObject);
		}

		if (buildingBase != null)
		{
			Game79Spawner.Destroy(buildingBase);
			buildingBase = null;
		}
		base.OnDisable();
	}

	/// <summary>
	/// Reverses addTouchScript: each handler is unsubscribed before its gesture is destroyed. The
	/// pan gesture and the BoxCollider are removed too.
	/// </summary>
	public void removeTapScript()
	{
		TapGesture tap = gameObject.GetComponent<TapGesture>();
		if (tap)
		{
			tap.Tapped -= onTapped;
			GameObject.Destroy(tap);
		}
		PressGesture press = gameObject.GetComponent<PressGesture>();
		if (press)
		{
			press.Pressed -= onPressed;
			GameObject.Destroy(press);
		}

		removePanGesture();
		
		ReleaseGesture release = gameObject.GetComponent<ReleaseGesture>();
	
		if (release)
		{
			release.Released -= onReleased;
			GameObject.Destroy(release);
		}

		BoxCollider collider = gameObject.GetComponent<BoxCollider>();
		if (collider != null)
		{
			GameObject.Destroy(collider);
		}
	}

	private void addPanGesture()
	{
		// Each time the building is selected, the pan flag is cleared and the three pan handlers
		// are subscribed.
		isPanning = false;
		if (panGesture == null)
		{
			panGesture = gameObject.AddComponent<PanGesture>();
		}
		
		panGesture.MovementThreshold = 0.1f;
		panGesture.Panned += panHandler;
		panGesture.PanStarted += panStartHandler;
		panGesture.PanCompleted += panCompletedHandler;


		// The outline is built once and kept as a child of the building. The footprint size is
		// read from getGridRect at that moment.
		if (gridLine == null)
		{
			GameObject line = null;
			ResourceManager.tryFindPrefab("ManorBuildingGridLine", out line);
			float height = 0.1f;
			gridLine = GameObject.Instantiate(line) as GameObject;
			gridLine.layer = LayerMask.NameToLayer("grid");
			gridLine.transform.parent = gameObject.transform;
			gridLine.transform.localPosition = new Vector3(0, height, 0);

			gridLine.GetComponent<LineRenderer>().SetWidth(0.2f, 0.2f);
			// For example, a footprint 3 wide and 2 deep gives 4 vertical and 3 horizontal lines.
			// Each line takes three vertices (start, end, back to start), so the single
			// LineRenderer can walk from line to line: 12 + 9 = 21 vertices.
			int gridWidth = System.Convert.ToInt32(getGridRect().width);
			int gridHeight = System.Convert.ToInt32(getGridRect().height);
			// Starts at minus half the footprint so the outline is centred on the building's local
			// origin.
			float startX = -gridWidth * GameConstants.MANOR_GRID_SIZE / 2f;
			float startZ = -gridHeight * GameConstants.MANOR_GRID_SIZE / 2f;

			(gridLine.renderer as LineRenderer).SetVertexCount((gridWidth + 1) * 3 + (gridHeight + 1) * 3);

			for (int i = 0; i <= gridWidth; i++)
			{
				(gridLine.renderer as LineRenderer).SetPosition(i * 3, new Vector3(i * GameConstants.MANOR_GRID_SIZE + startX, height, 0 + startZ));
				(gridLine.renderer as LineRenderer).SetPosition(i * 3 + 1, new Vector3(i * GameConstants.MANOR_GRID_SIZE + startX, height, gridHeight * GameConstants.MANOR_GRID_SIZE + startZ));
				(gridLine.renderer as LineRenderer).SetPosition(i * 3 + 2, new Vector3(i * GameConstants.MANOR_GRID_SIZE + startX, height, 0 + startZ));
			}
			
			// Horizontal lines go from the right edge to the left and back, continuing the vertex
			// indices after the vertical lines.
			for (int i = 0; i <= gridHeight; i++)
			{
				(gridLine.renderer as LineRenderer).SetPosition((gridWidth + 1) * 3 + i * 3, new Vector3(gridWidth * GameConstants.MANOR_GRID_SIZE + startX, height, i * GameConstants.MANOR_GRID_SIZE + startZ));
				(gridLine.renderer as LineRenderer).SetPosition((gridWidth + 1) * 3 + i * 3 + 1, new Vector3(0 + startX, height, i * GameConstants.MANOR_GRID_SIZE + startZ));
				(gridLine.renderer as LineRenderer).SetPosition((gridWidth + 1) * 3 + i * 3 + 2, new Vector3(gridWidth * GameConstants.MANOR_GRID_SIZE + startX, height, i * GameConstants.MANOR_GRID_SIZE + startZ));
			}
		}
	}

	/// <summary>
	/// Called from OnEnable. Components are reused if present, and a new collider is made a
	/// trigger.
	/// </summary>
	private void addTouchScript()
	{
		TapGesture tap = gameObject.GetComponent<TapGesture>();
		if (tap == null)
		{
			tap = gameObject.AddComponent<TapGesture>();
		}
		tap.Tapped += onTapped;
		
		
		
		PressGesture press = gameObject.GetComponent<PressGesture>();
		if (press == null)
		{
			press = gameObject.AddComponent<PressGesture>();
		}
		press.Pressed += onPressed;
		
		ReleaseGesture release = gameObject.GetComponent<ReleaseGesture>();
		if (release == null)
		{
			release = gameObject.AddComponent<ReleaseGesture>();
		}
		release.Released += onReleased;

		m_unitServlet = GetComponent<UnitServlet>();

		BoxCollider collider = gameObject.GetComponent<BoxCollider>();
		if (collider == null)
		{
			collider = gameObject.AddComponent<BoxCollider>();
			collider.isTrigger = true;
		}
	}
	
	public int betaShieldWidth
	{
		get
		{
			return building.betaShieldWidth;
		}
	}
	
	/// <summary>
	/// Press and release are not handled here; they are passed to the manor manager.
	/// </summary>
	virtual protected void onPressed(object sender, EventArgs e)
	{
		ManorManager.getInstance().onPressed(sender, e);
	}
	
	virtual protected void onReleased(object sender, EventArgs e)
	{
		ManorManager.getInstance().onReleased(sender, e);
	}
	
	public virtual void onTapped(object sender, EventArgs e)
	{
		// A harvestable building collects on tap instead of passing the tap on. The resource
		// amount before the request is stored so the callback can show how much was gathered.
		if (currentCanHarvest)
		{
			gatherAmount = (float)building.resource;
			BuildingAction.gatherResource(building.getStringId(), onCallback);
			return;
		}

		ManorManager.getInstance().onTapped(sender, e);
	}
	
	/// <summary>
	/// Plays the collect sound only when the resource model exists, then always sends five fly
	/// items toward the matching HUD icon. The popup amount is the stored pre-tap amount minus
	/// building.resource as it stands when the callback runs.
	/// </summary>
	private void onCallback(Result res)
	{
		AudioClip ac = null;
		if (resourceModel != null) {
			resourceModel.havest();
			if (building.config.resourceType == (int)PlayerAttribute.GOLD)
			{
				GameRoot.cameraSound.playAudio(GameRoot.cameraSound.collectCrystal);
				ac = GameRoot.cameraSound.collectCrystalHit;
			}
			else if (building.config.resourceType == (int)PlayerAttribute.OIL)
			{
				GameRoot.cameraSound.playAudio(GameRoot.cameraSound.collectGas);
				ac = GameRoot.cameraSound.collectGasHit;
			} 
			else if (building.config.resourceType == (int)PlayerAttribute.ACCUMULATE_RECHARGE_AMOUNT)
			{
				GameRoot.cameraSound.playAudio(GameRoot.cameraSound.collectCrystal);
				ac = GameRoot.cameraSound.collectCrystalHit;
			}
		}

		PlayerAttribute resourceType = (PlayerAttribute)building.config.resourceType;
		for (int i =0; i < 5; i++)
		{
			UIFlyItem.CreateFlyItem (resourceType, screenPosition, ManorManager.getInstance().getManorUI().getIconPosition(resourceType), GameRoot.screen, ManorManager.getInstance().getManorUI().getIcon(resourceType),0, ac);
		}
		PopGatherItem pgi = PopGatherItem.CreatePopGatherItem( gatherAmount - (float)building.resource , resourceType , GameRoot.screen);
		pgi.transform.localPosition = screenPosition + new Vector2( - 60 , 20 );
	}
	
	override public void OnEnable()
	{
		base.OnEnable();
		addTouchScript();
		currentStatus = BuildingStatus.NONE;
	}
	
	override protected void doStart()
	{
		base.doStart();
	}
	
	public void setSelected(bool selected)
	{
		// A selected building's collider is twice as tall (2 instead of 1), which makes it easier
		// to hit.
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.size = new Vector3(boxCollider.size.x, selected ? 2 : 1, boxCollider.size.z);
		}

		if (selected)
		{
			if (unitServlet.m_selectAudio != null && audio != null)
			{
				// Plays the unit's select sound when the building is idle (NORMAL), and the
				// generic building sound in any other state.
				audio.clip = (currentStatus == BuildingStatus.NORMAL ? unitServlet.m_selectAudio : GameRoot.cameraSound.building);
				audio.Play();
			}
		}
		else
		{
			if (audio != null && audio.isPlaying)
			{
				audio.Stop();
			}

		}
	}

	
	/// <summary>
	/// Must run before the per-frame logic does anything, because onManorLogicFrame returns early
	/// until inited is set.
	/// </summary>
	public virtual void init(Building building)
	{
		m_building = building;
		m_prefabName = building.config.prefab;
		m_unitServlet = GetComponent<UnitServlet>();
		BoxCollider collider = gameObject.GetComponent<BoxCollider>();
		if (collider == null)
		{
			collider = gameObject.AddComponent<BoxCollider>();
		}
		// The collider covers the footprint in world units, and its centre is raised by half its
		// height so it sits on the ground.
		collider.size = new Vector3(building.config.buildingSizeX * GameConstants.MANOR_GRID_SIZE, 1, building.config.buildingSizeZ * GameConstants.MANOR_GRID_SIZE);
		
		
		
		collider.center = new Vector3(0, collider.size.y/2, 0);
		


		if ( building.config.buildingCategory == BuildingCategory.DEFEND )
		{
			// Defensive buildings grow with level: scale is the square root of factor × level,
			// plus one, so level 0 gives exactly 1.
			unitScale =  Mathf.Sqrt(GameConstants.BUILDING_LEVE_SCALE_FACTOR * building.level) + 1;
			m_unitServlet.changeScale(unitScale);
		}


		refresh();
		
		// Starts the model well below ground. onManorLogicFrame sets the real height on its first
		// run after inited.
		unitServlet.m_model.transform.localPosition = new Vector3(0, -10, 0);
		inited = true;

		if (buildingBase != null)
		{
			// The footprint size is applied to the base's local X and Y axes.
			buildingBase.transform.localScale = new Vector3(building.config.buildingSizeX * GameConstants.MANOR_GRID_SIZE, building.config.buildingSizeZ * GameConstants.MANOR_GRID_SIZE, 1);
		}
	}
	
	virtual public void refresh()
	{
		// Discards any uncommitted drag position and snaps the object back to the building's saved
		// cell.
		restoreTempPos();
		restorePosition();
	}

	public BuildingStatus currentStatus {get; protected set;}


	public static  Material getGreenMaterial()
	{
		if (greenTransferMaterial == null) {
			greenTransferMaterial = Resources.Load("Prefabs/SC/Manor/Materials/GreenTransferentMat") as Material;
				}                
		return greenTransferMaterial;
	}
	
	public static  Material getRedMaterial()
	{
		if (redTransferMaterial == null) {
			redTransferMaterial = Resources.Load("Prefabs/SC/Manor/Materials/RedTransferentMat") as Material;
				}                
		return redTransferMaterial;
	}
	
	public static  Material getBlueMaterial()
	{
		if (blueTransferentMat == null) {
			blueTransferentMat = Resources.Load("Prefabs/SC/Manor/Materials/BlueTransferentMat") as Material;
				}                
		return blueTransferentMat;
	}
	
	virtual protected void refreshStatus()
	{
		// Harvestable only when there is produced resource, production is running, the building is
		// neither under construction nor out of time, and the player's stock of that resource is
		// below capacity.
		bool harvestable = building.resource > 0 && building.resourceProduceSpeed > 0 && building.status != (int)BuildingStatus.NONE && building.status != (int)BuildingStatus.OUT_TIME && DataStore.currentPlayer.getResource((PlayerAttribute)building.config.resourceType) < DataStore.currentPlayer.getResourceCapacity((PlayerAttribute)building.config.resourceType);
		float attackRange = building.battleData != null && building.battleData.m_attr_attack._attackable ? building.battleData.m_attr_attack._bvAttackRange : 0;
		// A defence mech's scaled search range replaces the building's own attack range.
		if (building.defenceMech != null)
		{
		      attackRange = building.defenceMech._bvAttackRange * GameConstants.DEFENDE_MECH_SEARCH_RANGE;
		}

		// The costly visual updates below run only when one of the cached values differs from its
		// current value.
		if ((int)currentStatus != building.status || moveStatus != currentMoveStatus || buildingSelectStatus != currentBuildingSelectStatus || currentAttackRange != attackRange || currentCanHarvest != harvestable)
		{
			currentStatus = (BuildingStatus) building.status;
			currentCanHarvest = harvestable;
			currentMoveStatus = moveStatus;
			currentBuildingSelectStatus = buildingSelectStatus;
			currentAttackRange = attackRange;

			updateBuildingTag();

			// During construction or upgrade, a crane assembly is spawned once, scaled by the
			// footprint X size. The model is tinted red only when placement is blocked.
			if (currentStatus == BuildingStatus.NONE || currentStatus == BuildingStatus.UPGRADING)
			{
				(unitServlet as BuildingServlet).working = false;
				
				unitServlet.changeMaterial(moveStatus == ManorBuildingMoveStatus.BLOCKED ? ManorBuildingServlet.getRedMaterial() : null);

				if (assembly == null)
				{
					GameObject assemblyPrefab = null;
					ResourceManager.tryFindPrefab("BuildingAssembly", out assemblyPrefab);
					assembly = Game79Spawner.Spawn(assemblyPrefab).GetComponent<BuildingAssembly>();
					assembly.transform.parent = transform;
					assembly.transform.localPosition = Vector3.zero;
					assembly.transform.localScale = Vector3.one * building.config.buildingSizeX;
				}

			}
			else
			{
				(unitServlet as BuildingServlet).working = moveStatus != ManorBuildingMoveStatus.NEW;

				// Leaving construction plays the finish sound (skipped when
				// PlatformManager.isMELVOFEN() is true) and ends the crane. The reference is then
				// cleared so a later upgrade spawns a new one.
				if (assembly != null)
				{
					if (!PlatformManager.isMELVOFEN())
					{
						GameRoot.cameraSound.playAudio(GameRoot.cameraSound.jobFinished);
					}
					assembly.over();
					assembly = null;
				}
				// Red means a blocked placement and green a new building being placed; null is
				// passed otherwise.
				unitServlet.changeMaterial(moveStatus == ManorBuildingMoveStatus.BLOCKED ? ManorBuildingServlet.getRedMaterial() : moveStatus == ManorBuildingMoveStatus.NEW ? ManorBuildingServlet.getGreenMaterial() : null);
			}


			// When selected, the attack range takes priority, and the beta shield width is shown
			// only for buildings with no attack range.
			if (currentBuildingSelectStatus == BuildingSelectStatus.SELECTED)
			{
				if (currentAttackRange > 0)
				{
					showRangeIndicator(currentAttackRange, ManorRangeIndicator.RANGE_INDICATOR_TYPE_ATTACK);
				}
				else if (building.betaShieldWidth > 0)
				{
					showRangeIndicator(betaShieldWidth, ManorRangeIndicator.RANGE_INDICATOR_TYPE_BETA_SHIELD);
				}
			}
			else
			{
				hideRangeIndicator();
			}

		}

		if (!newBuilding) //刷新建造中建筑的倒计时 
		{
			if (currentStatus == BuildingStatus.NONE || currentStatus == BuildingStatus.UPGRADING || currentStatus == BuildingStatus.TECH_RESERCHING)
			{
				// When the countdown has reached zero but the status still reports work in
				// progress, the server is asked for the building at most once every two seconds
				// until the status changes.
				if (building.expiredTime <= 0 && Time.fixedTime - lastRefreshBuildingTime > 2.0f)
				{
					lastRefreshBuildingTime = Time.fixedTime;
					BuildingAction.viewBuilding(building.getStringId(), viewCallback);
				}
			}
		}

		//刷新是否显示 build/up
		if (!newBuilding)
		{
			if (buildingLvUpIcon == null) {
				buildingLvUpIcon = BuildingLvUpIcon.CreateLvUpIcon(this, GameRoot.screen);
			}

			if (buildingLvUpIcon != null)
			{
				buildingLvUpIcon.checkStatus();
			}
		}
	}
	
	/// <summary>
	/// The result is ignored and the whole manor is requested again.
	/// </summary>
	void viewCallback(Result result)
	{
		ManorAction.viewManor(DataStore.currentPlayer.manor.getStringId(), null);
	}
	
	/// <summary>
	/// Order matters: refreshStatus updates the cached status and harvest flag, and the tag,
	/// resource model and sink height below all read them.
	/// </summary>
	override public void onManorLogicFrame()
	{
		if (!inited)
		{
			return;
		}

		base.onManorLogicFrame();
		
		rotateTurret();
		
		refreshStatus();

		updateBuildingTag();
      

		// While the indicator's radius differs from targetRange, each frame replaces it with
		// Util.pushTo of the current radius and the target.
		if (m_rangeIndicator && m_rangeIndicator.getRadius() != targetRange)
		{
			m_rangeIndicator.setRadius(Util.pushTo(m_rangeIndicator.getRadius(), targetRange, 2, 1f));
		}


		if (buildingTag != null && buildingTag.gameObject.activeSelf)
		{
			screenPosition = unitServlet.getHPBarPositionOnUI();
			buildingTag.transform.localPosition = new Vector3(screenPosition.x, screenPosition.y, 0);
		}
		
		if (currentStatus == BuildingStatus.NONE)
		{
			// Fraction of build time elapsed, capped at 1. The model rises from 4 units below
			// ground at the start to ground level at completion.
			float trans = (float)((building.totalTime - building.expiredTime) / building.totalTime);
			trans = Mathf.Min(trans, 1);
			unitServlet.m_model.transform.localPosition = new Vector3(0, (1 - trans) * -4, 0);
				
		}
		else
		{
			unitServlet.m_model.transform.localPosition = Vector3.zero;
		}


		if (buildingTag != null)
		{
			if (buildingTag.showResource && buildingTag.gameObject.activeSelf)
			{
				if (resourceModel == null) {
					GameObject resPrefab = null;
					// GOLD uses CrystalModel, OIL uses GasModel, ACCUMULATE_RECHARGE_AMOUNT uses
					// GoldModel, and any other type falls back to GasModel. The model is spawned
					// once and parented to the unit.
					ResourceManager.tryFindPrefab((building.config.resourceType == (int)PlayerAttribute.GOLD ? "CrystalModel" : building.config.resourceType == (int)PlayerAttribute.OIL ? "GasModel" : building.config.resourceType == (int)PlayerAttribute.ACCUMULATE_RECHARGE_AMOUNT ? "GoldModel" : "GasModel"), out resPrefab);
					resourceModel = Game79Spawner.Spawn(resPrefab).GetComponent<BuildingResource>();
					resourceModel.transform.parent = unitServlet.transform;
					resourceModel.transform.localPosition = Vector3.zero;
				}

				if (!resourceModel.isShown)
				{
					resourceModel.show();
				}
			}
			else 
			{
				if (resourceModel != null && resourceModel.isShown)
				{
					resourceModel.hide();
				}
			}
		}

		// Completion effects wait until no UI is open and the manor manager allows the animation.
		// They then run once, because workingComplete is reset to NORMAL.
		if (workingComplete != BuildingStatus.NORMAL && !UIUtil.hasUI() && ManorManager.getInstance().showBuildingAnimation(this, 1))
		{
			UIFlyItem.CreateFlyItem (PlayerAttribute.EXP, screenPosition, ManorManager.getInstance().getManorUI().getIconPosition(PlayerAttribute.EXP) + new Vector2(120, 0), GameRoot.screen, null, 1);

			PopGatherItem pgi = PopGatherItem.CreatePopGatherItem( workingExp , PlayerAttribute.EXP , GameRoot.screen);
			pgi.transform.localPosition = screenPosition + new Vector2( - 70 , 20 );

			workingLabel = UIUtil.createComponentUI("BuildingStatusLabel", GameRoot.screen, false, false, typeof(UILabel).Name) as UILabel;
			workingLabel.transform.localPosition = screenPosition + new Vector2( 0 , - 40 );
			// The label text depends on the finished work: construction, upgrade or research. Any
			// other value gives an empty label.
			workingLabel.text = workingComplete == BuildingStatus.NONE ? StringConstants.BUILDED_COMPLELET : workingComplete == BuildingStatus.UPGRADING ? StringConstants.UPDATE_COMPLELET : workingComplete == BuildingStatus.TECH_RESERCHING ? StringConstants.RESEARCH_COMPLELET : string.Empty;
			workingComplete = BuildingStatus.NORMAL;
		}

		if (workingLabel != null)
		{
			workingLabel.transform.localPosition = screenPosition + new Vector2( 0 , - 40 );
		}
        

		// Counts down by frame time and wraps back to half a second when it reaches zero.
		refreshInterval -= Time.deltaTime;
		
		if (refreshInterval <= 0)
		{
			refreshInterval = 0.5f;
		}
		
		if (isPanning)
		{
			if (gridLine != null)
			{
				gridLine.gameObject.SetActive(true);
			}
		}
		else
		{
			if (gridLine != null)
			{
				gridLine.gameObject.SetActive(false);
			}
		}
	}
	
	private PanGesture panGesture;
	
	
	/// <summary>
	/// Safe to call repeatedly: the gesture is unsubscribed and destroyed only if present, and the
	/// outline is only hidden, not destroyed.
	/// </summary>
	void removePanGesture()
	{
		if (panGesture != null)
		{
			panGesture.Panned -= panHandler;
			panGesture.PanStarted -= panStartHandler;
			panGesture.PanCompleted -= panCompletedHandler;
			GameObject.Destroy(panGesture);
			panGesture = null;
		}

		

		if (gridLine != null)
		{
			gridLine.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Records the cell under the finger and the building's temp cell at the start of the drag. If
	/// the ray misses the terrain, the previous origin values are kept.
	/// </summary>
	void panStartHandler(object sender, EventArgs e)
	{
		PanGesture gesture = (sender as PanGesture);
		Ray ray = GameRoot.mainCamera.ScreenPointToRay(new Vector3(gesture.ScreenPosition.x, gesture.ScreenPosition.y, 0));
		RaycastHit rayHit;
		if (Physics.Raycast(ray, out rayHit, 400, LayerMask.GetMask("terrain")))
		{
			orgX = (int)(rayHit.point.x / GameConstants.MANOR_GRID_SIZE);
			orgZ = (int)(rayHit.point.z / GameConstants.MANOR_GRID_SIZE);
			orgGridX = tempBuildingPosX;
			orgGridZ = tempBuildingPosZ;
			
		}
		isPanning = true;

		ManorManager.getInstance().onPanStart(sender, e);
	}
	
	void panHandler(object sender, EventArgs e)
	{
		// Immovable buildings ignore the drag, although panStartHandler still marked panning.
		if (!canMove)
		{
			return ;
		}
		
		PanGesture gesture = (sender as PanGesture);
		Ray ray = GameRoot.mainCamera.ScreenPointToRay(new Vector3(gesture.ScreenPosition.x, gesture.ScreenPosition.y, 0));
		RaycastHit rayHit;
		if (Physics.Raycast(ray, out rayHit, 100, LayerMask.GetMask("terrain")))
		{
			int x = (int)(rayHit.point.x / GameConstants.MANOR_GRID_SIZE);
			int z = (int)(rayHit.point.z / GameConstants.MANOR_GRID_SIZE);
			
			// New cell = starting cell + cells moved. For example, a building at x 5 with the drag
			// starting over cell 10 and now over cell 13 moves to x 8.
			int diffX = orgGridX + x - orgX;
			int diffZ = orgGridZ  + z - orgZ;
			
			if (diffX < 0)
			{
				diffX = 0;
			}
			// Clamps the footprint inside the manor. With a width of 40 and a building 3 cells
			// wide, x can be at most 37.
			if (diffX + building.config.buildingSizeX > building.manor.width)
			{
				diffX = building.manor.width - building.config.buildingSizeX;
			}
			
			if (diffZ < 0)
			{
				diffZ = 0;
			}
			
			if (diffZ + building.config.buildingSizeZ > building.manor.height)
			{
				diffZ = building.manor.height - building.config.buildingSizeZ;
			}

			int oldX = tempBuildingPosX;
			int oldZ = tempBuildingPosZ;

			tempBuildingPosX = diffX;
			tempBuildingPosZ = diffZ;

			// The move sound plays only when the building crosses into a different cell, not on
			// every pan event.
			if ((oldX != diffX) || (oldZ != diffZ))
			{
				GameRoot.cameraSound.playAudio(GameRoot.cameraSound.buildingMove);
			}

			restorePosition ();
			
			
		}

		
	}
	
	public void restorePosition()
	{
		transform.position = getBuildingPosition();
	}

	void panCompletedHandler(object sender, EventArgs e)
	{
		ManorManager.getInstance().onPanComplete(sender, e);
		isPanning = false;
	}
	
	/// <summary>
	/// Positions the object at the centre of its footprint. For example, x 5 and width 3 give a
	/// centre of 6.5 on the grid.
	/// </summary>
	public Vector3 getBuildingPosition()
	{
		return GameConstants.getPositionFromGrid(getGridRect().center.x, tempBuildingPosY, getGridRect().center.y );
	}
	
	public UnitServlet getUnitServlet()
	{
		return m_unitServlet;
	}
	
	public void restoreTempPos()
	{
		// The data's y coordinate is the grid Z axis, and height is always reset to 0.
		tempBuildingPosX = m_building.x;
		tempBuildingPosY = 0;
		tempBuildingPosZ = m_building.y;
	}
	
	/// <summary>
	/// Rect.x and Rect.y hold the grid X and Z of the temp position. Width and height hold the
	/// footprint size.
	/// </summary>
	public Rect getGridRect()
	{
		return new Rect(tempBuildingPosX, tempBuildingPosZ, m_building.config.buildingSizeX, m_building.config.buildingSizeZ);
	}
	
	/// <summary>
	/// An idle turret chooses a new heading every 3 to 13 seconds: a yaw within ±45° of the
	/// direction away from the command center, or around 0 when neither manor manager exists. It
	/// turns toward that heading at 100 degrees per second.
	/// </summary>
	public void rotateTurret()
	{
		if (m_unitServlet.m_turretTransform != null && building.getBuildingStatus() == BuildingStatus.NORMAL)
		{
			if (randomInterval == -100f)
			{
				randomInterval = 1f;
			}
			if (randomInterval <= 0f)
			{
				randomInterval = UnityEngine.Random.value * 10f + 3f;

				ManorBuildingServlet servlet = null;

				float v = 0;

				if (ManorManager.getInstance() != null)
				{
					servlet = ManorManager.getInstance().commandCenter;
					v = Quaternion.LookRotation(transform.position - servlet.transform.position).eulerAngles.y;
				}

				else if (ViewModeManorManager.getInstance())
				{
					servlet = ViewModeManorManager.getInstance().commandCenter;
					v = Quaternion.LookRotation(transform.position - servlet.transform.position).eulerAngles.y;
				}
				
				float random = UnityEngine.Random.value * 90f - 45f + v;
				mannorTurretRandomQuaternion = Quaternion.Euler(new Vector3(m_unitServlet.m_turretTransform.rotation.eulerAngles.x, random, m_unitServlet.m_turretTransform.rotation.eulerAngles.z));
			}
			randomInterval -= Time.deltaTime;
			m_unitServlet.m_turretTransform.rotation = Quaternion.RotateTowards(m_unitServlet.m_turretTransform.rotation, mannorTurretRandomQuaternion, 100 * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Creates a bare servlet far away from the map, with no Building assigned and init not called.
	/// </summary>
	public static  ManorBuildingServlet addMapObstacleServlet()
	{
		GameObject obstacle = new GameObject ("ManorObstacleServlet");
		obstacle.transform.position = new Vector3(-999,-999,-999);
		ManorBuildingServlet servlet = obstacle.AddComponent<ManorBuildingServlet>();
		return servlet;
	}

	void updateBuildingTag()
	{
		// The tag is shown for a selected building, for one under construction, upgrade or
		// research, for a harvestable one, or for any building while the manager reports a long
		// press. Buildings still being placed never show it.
		if (!newBuilding && ((currentBuildingSelectStatus == BuildingSelectStatus.SELECTED) || (currentStatus == BuildingStatus.NONE) || (currentStatus == BuildingStatus.UPGRADING) || (currentStatus == BuildingStatus.TECH_RESERCHING) || (currentCanHarvest || ManorManager.getInstance().isLongPressing())))
		{
			if (buildingTag == null)
			{
				buildingTag = BuildingTag.CreateBuildingTag(GameRoot.screen);
				buildingTag.init(this);
			}
			
			buildingTag.gameObject.SetActive(true);
			if (currentStatus == BuildingStatus.TECH_RESERCHING)
			{
				// The time bar turns yellow for research. No other colour is set here.
				buildingTag.setTimeBarColor(Color.yellow);
			}
		}
		else
		{
			if (buildingTag != null)
			{
				buildingTag.gameObject.SetActive(false);
			}
		}
	}

	#endregion
}
