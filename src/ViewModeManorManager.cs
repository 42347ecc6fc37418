/*
 * Shows an opponent's manor in a view-only mode, around one static instance that createInstance
 * builds with child transforms for the view point and layers. init stores the opponent and calls
 * viewPlayerManorCallback, which makes the UI, places a view object per building and hooks touch
 * gestures. In siege, revenge or planet-rebel status it also builds a landing-zone grid. Pan and
 * scale gestures move the view point and change zoom, refreshCamera turns these into a camera
 * position, and Update keeps panning going with decaying inertia. In those statuses a tap places a
 * siege start point and enables the start button only inside the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Hit;	

public class ViewModeManorManager : MonoBehaviour {
	
	public enum ViewModeManorStatus
	{
		SIEGE,
		REVENGE,
		VIEW,
		PLANET_REBEL
	};

	/// <summary>
	/// Set by createInstance and cleared by destroyInstance. The static gesture handlers do nothing
	/// while it is null.
	/// </summary>
	static private ViewModeManorManager instance;	

	[HideInInspector]
	public Transform m_viewPoint;
	[HideInInspector]
	public Transform m_unitLayer;
	[HideInInspector]
	public Transform m_gridLayer;
	[HideInInspector]
	public SceneBackground background;
	
	
	private Player opponent;

	public ViewModeManorUI mui;
	private LoadingUI lui;
	private SiegeStartPoint siegeStartPoint;
	/// <summary>
	/// False while reinit rebuilds, so Update skips buildings and camera until
	/// viewPlayerManorCallback finishes.
	/// </summary>
	private bool inited = false;
	private bool gesturesAdded = false;
	private Manor manor;
	
	[HideInInspector]
	public ManorBuildingServlet commandCenter;
	
	
	
	private List<ManorBuildingServlet> buildingList;
	
	/// <summary>
	/// Read as x, y, width, height, it spans x -32.5 to -8 and y 27.5 to 82.5. The grid built from
	/// it is tested with (x, z) points.
	/// </summary>
	private static Rect landingZone = new Rect(-32.5f,27.5f,24.5f,55);
	private int[][] buildingGrids;
	private ManorGeyser[] geyserArray;

    public bool attackable { get; private set; }
    public string notAttackableReason { get; private set; }

	//留给UI用的参数
	public int gasStationCount{get;private set;}
	public int cryStationCount{get;private set;}
	
	/// <summary>
	/// Divides the camera offset and is kept between 1 and 1.5. At 1.2 the camera sits about 41.7
	/// back on x and z and 58.3 up.
	/// </summary>
	private float zoom = 1.2f;
	
	private int viewPointGridX;
	private int viewPointGridZ;
	
	/// <summary>
	/// While a pan is active, Update measures the view point's speed each frame. After the pan
	/// ends, that speed keeps moving the view point and decays.
	/// </summary>
	private bool panningViewPoint;
	private float viewPointXSpeed;
	private float viewPointZSpeed;
	static Vector3 viewPointPos = new Vector3(5.3f,0,47.6f);
	private Vector3 lastViewPointPosition;
	
	private LightWallManager lightWallManager;
	private LightWallManager extendGridManager;
	
	static public ViewModeManorManager getInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// A second instance is refused. background is the first SceneBackground found, and
	/// viewPlayerManorCallback attaches its gestures to it.
	/// </summary>
	static public void createInstance(){
		if(instance != null){
			Debug.Log("Instance already exist! Instantiate failed!");
			return;
		}
		GameObject go = new GameObject("ViewModeManorManager");
		instance = go.AddComponent<ViewModeManorManager>();
		if(instance == null){
			Debug.Log("Instantiate failed!");
			return;
		}
		
		GameObject viewPoint = new GameObject("ViewPoint");
		GameObject unitLayer = new GameObject("UnitLayer");
		GameObject gridLayer = new GameObject("GridLayer");
		viewPoint.transform.parent = go.transform;
		unitLayer.transform.parent = go.transform;
		gridLayer.transform.parent = go.transform;		

		instance.background = GameObject.FindObjectOfType<SceneBackground>();
		instance.m_gridLayer = gridLayer.transform;
		instance.m_unitLayer = unitLayer.transform;
		instance.m_viewPoint = viewPoint.transform;
		
		Debug.Log("ViewModeManorManager created!");
		
	}
	
	/// <summary>
	/// Destroying the GameObject later fires OnDestroy, which calls this again. By then instance is
	/// null, so the check at the top makes that call a no-op.
	/// </summary>
	static public void destroyInstance()
	{
		if(instance)
		{
			if(instance.mui != null){Destroy(instance.mui.gameObject);}
			
			if(instance.lightWallManager != null){
				instance.lightWallManager.clearWalls();
			}
			
			if(instance.siegeStartPoint != null){
				Destroy(instance.siegeStartPoint.gameObject);
			}

			if(instance.extendGridManager != null){
				instance.extendGridManager.clearWalls();
			}
						
			Destroy(instance.m_unitLayer.gameObject);
			Destroy(instance.m_unitLayer.gameObject);
			Destroy(instance.m_viewPoint.gameObject);		
			Destroy(instance.gameObject);		
			instance = null;
			Debug.Log("ViewModeManorManager removed!");
		}
	}
	
	void OnDestroy()
	{
		destroyInstance();
	}
	
	
	/// <summary>
	/// The view is built first, and then any start point left from an earlier opponent is removed.
	/// The siege then stays unattackable until a tap sets a new point.
	/// </summary>
	public void init(Player currOpponent)
	{
		opponent = currOpponent;

		viewPlayerManorCallback(null);
		
		if (siegeStartPoint != null) {
			Game79Spawner.Destroy( siegeStartPoint.gameObject );
			siegeStartPoint = null;
		}
		
		attackable = false;		
		notAttackableReason = StringConstants.HINT_SET_START_POINT;
	}
	
	/// <summary>
	/// Builds the whole view for the opponent. Gesture components are added on the first call
	/// only, so calling it again does not add a second set of handlers.
	/// </summary>
	public void viewPlayerManorCallback(Result re)
	{

		// The loading UI that reinit creates is removed one second later, not at once.
		if (lui != null) {
			Destroy(lui.gameObject, 1);
		}
		
		manor = opponent.manor;

		mui = UIUtil.createComponentUI("ViewModeManorUI") as ViewModeManorUI;
		mui.init(opponent);
		
		geyserArray = ManorGeyser.getGeysers();

		manor.initHalfTestData();
		
		initManor();

		refreshCamera();
		
		if (!gesturesAdded) {
		PressGesture pressGesture = background.gameObject.AddComponent<PressGesture>();
        pressGesture.Pressed += onPressed;
		
		TapGesture backGroundTapGesture = background.gameObject.AddComponent<TapGesture>();
		backGroundTapGesture.Tapped += tapCallback;
		
		PanGesture backGroundPanGesture = background.gameObject.AddComponent<PanGesture>();
		backGroundPanGesture.Panned += onBackgroundPan;
		backGroundPanGesture.PanStarted += onBackgroundPanStart;
		backGroundPanGesture.PanCompleted += onBackgroundPanComplete;
		
		// The same pan and scale handlers also go on the unit layer, so both objects drive the one
		// view point.
		PanGesture unitLayerPanGesture = m_unitLayer.gameObject.AddComponent<PanGesture>();
		unitLayerPanGesture.Panned += onBackgroundPan;
		unitLayerPanGesture.PanStarted += onBackgroundPanStart;
		unitLayerPanGesture.PanCompleted += onBackgroundPanComplete;

		ScaleGesture backGroundScaleGesture = background.gameObject.AddComponent<ScaleGesture>();
		backGroundScaleGesture.Scaled += onBackgroundScale;
		
		ScaleGesture unitLayerScaleGesture = m_unitLayer.gameObject.AddComponent<ScaleGesture>();
		unitLayerScaleGesture.Scaled += onBackgroundScale;
		gesturesAdded = true;
		}
		
		inited = true;
		
	}

	
	
	/// <summary>
	/// Counts gas and crystal stations while it places buildings. The nth gas station hides the nth
	/// geyser of the scene (a blank scene has none).
	/// </summary>
	private void initManor()
	{
		// The list is kept across calls, and addBuilding refreshes an entry whose building is
		// already listed instead of spawning a new one.
		if (buildingList == null) {
			buildingList = new List<ManorBuildingServlet>();
		}
		
		gasStationCount = 0;
		cryStationCount = 0;
		
		
		foreach (Building building in manor.buildings) {
			ManorBuildingServlet bbs = addBuilding(building);
			
			if (bbs.unitServlet is CommandCenter) {
				commandCenter = bbs;
				m_viewPoint.transform.localPosition = new Vector3( viewPointPos.x, viewPointPos.y, viewPointPos.z);
			}
			else if (bbs.unitServlet is GasStation) {
				// With 2 geysers and 3 gas stations, the third station only raises the count to 3
				// and hides nothing.
				if (gasStationCount < geyserArray.Length) {
					geyserArray[gasStationCount].gameObject.SetActive(false);
				}
				gasStationCount ++;
			}
			else if (bbs.unitServlet is CrystalStation) {
				cryStationCount ++;
			}
		
		}
		
		foreach (ManorBuildingServlet bbs in buildingList) {
			bbs.removeTapScript();
			bbs.unitServlet.m_model.transform.localPosition = Vector3.zero;
		}
		
		// No grid is built in VIEW status.
		ViewModeManorManager.ViewModeManorStatus gameStatus = GameManager.getInstance().vmManorStatus;
		if(gameStatus == ViewModeManorManager.ViewModeManorStatus.REVENGE
		||gameStatus == ViewModeManorManager.ViewModeManorStatus.SIEGE
		||gameStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL)
		{
			this.setExtendGrid();
		}
		
		
	}	
	
	/// <summary>
	/// Clears inited so Update pauses, then destroys the UI and every building object and empties
	/// the list before init rebuilds for the new player.
	/// </summary>
	public void reinit(Player player)
	{
		inited = false;
		lui = UIUtil.createComponentUI("LoadingUI") as LoadingUI;
		
		if(mui!=null){
			Destroy(mui.gameObject);
		}
		
		foreach (ManorBuildingServlet bbs in buildingList) {
			bbs.unitServlet.changeMaterial(null);
			Game79Spawner.Destroy(bbs.gameObject);
		}
		buildingList.Clear();
	
		init(player);
	}
	
	private void removeBuilding(ManorBuildingServlet bbs)
	{
		buildingList.Remove(bbs);
		bbs.unitServlet.changeMaterial(null);
		Game79Spawner.Destroy(bbs.gameObject);
	}
	
	/// <summary>
	/// Matches listed entries by reference on building. A match is refreshed and returned;
	/// otherwise a new object is spawned, parented to the unit layer, initialised and appended.
	/// </summary>
	private ManorBuildingServlet addBuilding(Building building)
	{

		foreach (ManorBuildingServlet bbs in buildingList) {
			if (building == bbs.building) {
				bbs.refresh();
				return bbs;
			}
		}
		ManorBuildingServlet bbs2 = initUnitObject(building);
		
			bbs2.transform.parent = m_unitLayer;
			bbs2.init(building);
		

		buildingList.Add(bbs2);
		return bbs2;
	}
	
	
	/// <summary>
	/// Returns null when the prefab label is empty or unknown. Otherwise it spawns the prefab,
	/// tints it with the opponent's color, and adds the servlet subclass chosen by the config
	/// label, defaulting to ManorBuildingServlet.
	/// </summary>
	public ManorBuildingServlet initUnitObject(Building building)
	{
		string label = building.config.prefab;
		
		if (label == null || label == string.Empty) {
			Debug.Log("prefab label is invalid");
			return null;
		}
		
		GameObject obj;
		ResourceManager.tryFindPrefab(label, out obj);
		
		if(obj == null)
		{
			Debug.Log("object Instantiate failed,check if prefabs are loaded correctly :" + label);
			return null;
		}
		
		
		
		
		GameObject obj2 = Game79Spawner.Spawn(obj);
		
		UnitServlet unitServlet = obj2.GetComponent<UnitServlet>();
		unitServlet.changeColor(opponent.color);
		
		ManorBuildingServlet bbs;
		
		if (building.config.getLabel() == "BC_MECH_GARRISON") {
			bbs = obj2.AddComponent<ManorMechPlaceholder>();
		}
		else if (building.config.getLabel() == "BC_CRYSTAL_REFINERY_STATION") {
			bbs = obj2.AddComponent<ManorCrystalStationServlet>();
		}
		else {
			bbs = obj2.AddComponent<ManorBuildingServlet>();
		}
		
		return bbs;
	}
	
	void Update () {
		if (!inited)
		{
			return;
		}
		
		foreach (ManorBuildingServlet bbs in buildingList) {
			// Unity treats destroyed objects as equal to null, so their entries are skipped.
			if (bbs != null) {
				bbs.rotateTurret();
			}
		}
		
		if(panningViewPoint)
		{
			float deltaTime = Time.deltaTime;
			// Skips the division when deltaTime is zero, as it is while timeScale is 0.
			if(deltaTime > 0){
				viewPointXSpeed = (m_viewPoint.transform.position.x - lastViewPointPosition.x) / deltaTime;
				viewPointZSpeed = (m_viewPoint.transform.position.z - lastViewPointPosition.z) / deltaTime;
			}
			lastViewPointPosition = m_viewPoint.transform.position;
		}
		else if(viewPointXSpeed!= 0f||viewPointZSpeed!= 0f)
		{
			// Each frame the speed is divided by 1.05 and snapped to 0 below 1. From 20 units per
			// second it stops after about 62 frames.
			viewPointXSpeed = viewPointXSpeed / 1.05f;
			viewPointZSpeed = viewPointZSpeed / 1.05f;
			if(Mathf.Abs(viewPointXSpeed)<1f)viewPointXSpeed = 0f;
			if(Mathf.Abs(viewPointZSpeed)<1f)viewPointZSpeed = 0f;
			m_viewPoint.transform.position = new Vector3(
				m_viewPoint.transform.position.x + viewPointXSpeed*Time.deltaTime,
				0,
				m_viewPoint.transform.position.z + viewPointZSpeed*Time.deltaTime
				);
			if(viewPointGridX<0)viewPointGridX = 0;
			if(viewPointGridZ<0)viewPointGridZ = 0;
			if(viewPointGridX>=manor.width)viewPointGridX = manor.width - 1;
			if(viewPointGridZ>=manor.height)viewPointGridZ = manor.height - 1;				
			
			refreshCamera();
		}
	}

	/// <summary>
	/// Clamps the view point to width or height grids times MANOR_GRID_SIZE and writes it back only
	/// if it moved. The camera then sits 50/zoom back on x and z and 70/zoom up, looking at the
	/// view point. The grid cell is computed relative to the unit layer.
	/// </summary>
	private void refreshCamera()
	{
		float viewPointX = m_viewPoint.transform.position.x;
		float viewPointZ = m_viewPoint.transform.position.z;
		if(viewPointX < 0) viewPointX = 0;
		if(viewPointX > manor.width*GameConstants.MANOR_GRID_SIZE) viewPointX = manor.width*GameConstants.MANOR_GRID_SIZE;
		if(viewPointZ < 0) viewPointZ = 0;
		if(viewPointZ > manor.height*GameConstants.MANOR_GRID_SIZE) viewPointZ = manor.height*GameConstants.MANOR_GRID_SIZE;	

		if( viewPointX != m_viewPoint.transform.position.x
			||viewPointZ != m_viewPoint.transform.position.z)
		m_viewPoint.transform.position = new Vector3(
			viewPointX,
			m_viewPoint.transform.position.y,
			viewPointZ
			);

		GameRoot.mainCamera.transform.position = 
			new Vector3(
				m_viewPoint.transform.position.x - 50f/zoom,
				m_viewPoint.transform.position.y + 70f/zoom,
				m_viewPoint.transform.position.z - 50f/zoom
			);
		GameRoot.mainCamera.transform.LookAt(m_viewPoint);
		
		Vector3 viewPointPositionInLayer = m_viewPoint.transform.position - m_unitLayer.transform.position;
		viewPointGridX = (int)(viewPointPositionInLayer.x / GameConstants.MANOR_GRID_SIZE);
		viewPointGridZ = (int)(viewPointPositionInLayer.z / GameConstants.MANOR_GRID_SIZE);

	}
	
	public static void onBackgroundScale(object sender, System.EventArgs e)
	{
		if(instance == null){
			return;
		}
		ScaleGesture tmp = sender as ScaleGesture;
		// At zoom 1.4, a 1.2 pinch gives 1.68, which is then cut to 1.5.
		instance.zoom *= tmp.LocalDeltaScale;
		if(instance.zoom > 1.5){
			instance.zoom = 1.5f;
		}
		if(instance.zoom < 1f){
			instance.zoom = 1f;
		}
		instance.refreshCamera();
	}
	
	public static void onBackgroundPanStart(object sender, System.EventArgs e)
	{
		if(instance == null){
			return;
		}
		instance.panningViewPoint = true;
	}
	
	public static void onBackgroundPanComplete(object sender, System.EventArgs e)
	{
		if(instance == null){
			return;
		}
		instance.panningViewPoint = false;
	}
	
	public static void onBackgroundPan(object sender, System.EventArgs e)
	{
		if(instance == null){
			return;
		}
		PanGesture tmp = sender as PanGesture;
		float deltaX = tmp.ScreenPosition.x - tmp.PreviousScreenPosition.x;
		float deltaY = tmp.ScreenPosition.y - tmp.PreviousScreenPosition.y;
		// Turns a screen delta into a diagonal world move. For example, dragging 10 pixels right
		// moves the view point by -0.5 on x and +0.5 on z.
		float worldDeltaX = deltaX * 0.05f + deltaY * 0.1f;
		float worldDeltaZ = -deltaX * 0.05f + deltaY * 0.1f;
		
		instance.m_viewPoint.position = new Vector3(instance.m_viewPoint.position.x - worldDeltaX, 0, instance.m_viewPoint.position.z - worldDeltaZ);
		instance.refreshCamera();
	}	
	
	
	/// <summary>
	/// A press sets the pan flag, so Update recomputes speed from a still view point. That zeroes
	/// the speed and halts any coasting. Only a completed pan clears the flag.
	/// </summary>
	public static void onPressed(object sender, System.EventArgs e)
	{
		if(instance == null){
			return;
		}
		instance.panningViewPoint = true;
	}
	
	/// <summary>
	/// Inside the landing zone the point is valid; anywhere else it is too close to the base.
	/// </summary>
	public void setSiegeStartPoint(Vector3 position)
	{			
		// The marker is spawned on the first tap and moved on later taps.
		if(instance.siegeStartPoint == null){
			var prefab = ResourceManager.getPrefab("SiegeStartPoint");
			var obj = Game79Spawner.Spawn(prefab) as GameObject;
			instance.siegeStartPoint = obj.GetComponent<SiegeStartPoint>();
		}
		
		siegeStartPoint.transform.position = new Vector3(position.x,0,position.z);
		
		Vector2 landingZoneCheckPoint = new Vector2(position.x,position.z);
		if(extendGridManager.containsGrid(landingZoneCheckPoint))
		{
			setAttackable(true);
		}
		else{
		notAttackableReason = StringConstants.HINT_TOO_CLOSE;
		setAttackable(false);
		}
	}
	
	/// <summary>
	/// Keeps attackable, the marker's valid look and the start button's state in step.
	/// </summary>
	private void setAttackable(bool able)
	{
		attackable = able;
		siegeStartPoint.setValid(able);
		var btn = mui.startSiegeBtn.GetComponentInChildren<UIButton>();
		if(able){
			btn.state = UIButtonColor.State.Normal;
		}
		else{
			btn.state = UIButtonColor.State.Disabled;
		}
	}
	
	/// <summary>
	/// Ignored outside the three attack statuses, or when the hit has no 3D point. Otherwise the
	/// hit point becomes the start point.
	/// </summary>
	public static void tapCallback(object sender, System.EventArgs e)
	{
		if(GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.REVENGE||
		   GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.SIEGE||
		   GameManager.getInstance().vmManorStatus == ViewModeManorManager.ViewModeManorStatus.PLANET_REBEL)
		{
			if(instance != null){
				TapGesture tmp = sender as TapGesture;
				ITouchHit hit; 
	        	tmp.GetTargetHitResult(out hit);
				var hit3D = hit as TouchScript.Hit.ITouchHit3D;
				if(hit3D == null){
					return;
				}
				instance.setSiegeStartPoint(hit3D.Point);			
			}
		}
	}
	
	/// <summary>
	/// Logs and returns Vector3.zero when no point has been set.
	/// </summary>
	public Vector3 getStartPoint(){
		if(siegeStartPoint != null){
			return siegeStartPoint.transform.position;
		}else{
			Debug.Log("StartPoint not Set!");
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// Clears the old grid's walls before replacing its manager, so repeated init calls leave a
	/// single grid built from landingZone.
	/// </summary>
	private void setExtendGrid()
	{
		if(extendGridManager != null){
			extendGridManager.clearWalls();
		}
		extendGridManager = new LightWallManager();
		extendGridManager.setPrefabName("ExtendGrid");
		extendGridManager.addWall(landingZone);
		extendGridManager.buildWall();
	}

	
}
