/*
 * Plays a landing cutscene when the scene is entered with VIEW_MOVIE, and destroys itself
 * otherwise. start places the camera, spawns a command center 35 units above its spot with fire on
 * and a shadow beneath, and loads the assembly prefab. Update then lowers the center to the ground
 * and spawns three building assemblies over about a second. After 2 more seconds it loads the
 * manor scene in MANAGE_MANOR mode. All phases share step and stepTimer, which nextStep resets
 * together.
 */
using UnityEngine;

public class Movie2Manager : MonoBehaviour {
	
	private Camera mainCamera;	
	
	public int step = 0;
	public float stepTimer;
	
	private Vector3 commandCenterPosition = new Vector3(35f, 0f, 47.5f);
	
	
	public static Movie2Manager instance;
	
	private GameObject shadow;
	
	private CommandCenter commandCenter;
	
	private GameObject assemblyPrefab;
	
	private BuildingAssembly[] assemblies;
	
	private void nextStep(){
		step ++;
		stepTimer = 0;
	}
	
	public void OnDisable()
	{
		instance = null;
	}
	
	// Use this for initialization	
	void Start () {
		instance = this;
		mainCamera = GameRoot.mainCamera;
		
		if(GameRoot.changeSceneAction == ChangeSceneAction.VIEW_MOVIE){
			start();
		}else{
			GameObject.Destroy(gameObject);
		}
	}
	
	public void start(){
		mainCamera.transform.position = new Vector3(-4,62.5f,9.35f);
		mainCamera.transform.rotation = Quaternion.Euler(49.68f,45,0);
		
		GameObject prefab;
		ResourceManager.tryFindPrefab("CommandCenter", out prefab);
		
		commandCenter = (Game79Spawner.Spawn(prefab, commandCenterPosition + Vector3.up * 35, Quaternion.identity) as GameObject).GetComponent<CommandCenter>();
		commandCenter.startFire(true);
		commandCenter.changeColor(new Color(1,0.3f,0));
		
		GameObject shadowPrefab;
		ResourceManager.tryFindPrefab("Shadow", out shadowPrefab);
		shadow = Game79Spawner.Spawn(shadowPrefab);
		shadow.transform.position = commandCenterPosition + new Vector3(0,0.05f,commandCenter.shadowRadius * 0.21f);
		shadow.transform.localEulerAngles = new Vector3(90,0,0);
		shadow.transform.localScale = Vector3.one * commandCenter.shadowRadius * 2.5f;
		
		ResourceManager.tryFindPrefab("BuildingAssembly", out assemblyPrefab);
		
		nextStep();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameRoot.changeSceneAction == ChangeSceneAction.VIEW_MOVIE) {
			stepTimer += Time.deltaTime;
			
			if (step == 1) {
				commandCenter.transform.position = Vector3.MoveTowards(commandCenter.transform.position, commandCenterPosition, 6 * Time.deltaTime);
				// The shadow grows as the center descends. The factor runs from 0.5 at height 35
				// to 1 at height 0, so at y 17.5 the shadow is 0.75 times twice shadowRadius.
				shadow.transform.localScale = new Vector3(commandCenter.shadowRadius * 2, commandCenter.shadowRadius * 2, commandCenter.shadowRadius * 2) * ((35 - commandCenter.transform.position.y)/70 + 0.5f);
				if (commandCenter.transform.position.y < 5) {
					commandCenter.startSmoke(true);
				}
				// This exact comparison holds because MoveTowards returns the target itself once
				// it is within one frame's step of 6 units per second.
				if (commandCenter.transform.position.y == 0) {
					commandCenter.startFire(false);
					nextStep();
				}
			} else if (step == 2) {
				if (stepTimer > 2) {
					// Each slot is filled once, at about 2, 2.5 and 2.9 s into the step. The null
					// checks stop respawning on later frames, and the third spawn advances the
					// step.
					if (assemblies == null) {
						assemblies = new BuildingAssembly[3];
					}
					if (assemblies [0] == null) {
						assemblies [0] = Game79Spawner.Spawn(assemblyPrefab).GetComponent<BuildingAssembly>();
						assemblies [0].transform.position = new Vector3(46.25f, 0, 43.75f);
						assemblies [0].transform.localScale = Vector3.one * 3;
					}
					if (stepTimer > 2.5f && assemblies [1] == null) {
						assemblies [1] = Game79Spawner.Spawn(assemblyPrefab).GetComponent<BuildingAssembly>();
						assemblies [1].transform.position = new Vector3(46.25f, 0, 51.25f);
						assemblies [1].transform.localScale = Vector3.one * 3;
					}
					if (stepTimer > 2.9f && assemblies [2] == null) {
						assemblies [2] = Game79Spawner.Spawn(assemblyPrefab).GetComponent<BuildingAssembly>();
						assemblies [2].transform.position = new Vector3(23.75f, 0, 46.25f);
						assemblies [2].transform.localScale = Vector3.one * 3;
						nextStep();
					}
				}
			} else if (step == 3 && stepTimer > 2) {
				GameRoot.loadScene(GameConstants.MANOR_SCENE_NAME, ChangeSceneAction.MANAGE_MANOR);
				nextStep();
			}
		}
	}

}
