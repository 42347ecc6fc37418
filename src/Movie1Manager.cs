/*
 * Runs an intro cutscene as a step counter that Update advances. First the camera dollies past the
 * docked mother ship for 8 s. Then three drop pods launch half a second apart, and after 16 s they
 * are stopped and end is set. LateUpdate moves the camera to suit the step. Start swaps GameRoot's
 * main camera for this scene's own camera, and OnDisable restores it.
 */
using UnityEngine;

public class Movie1Manager : MonoBehaviour{
	
	public GameObject dropPodPrefab;	
	
	public GameObject motherShip;
	
	public GameObject[] motherShips;
	
	private Vector3 dockPosition = new Vector3(18680,11970,-3745);
	
	private KongJiangCang[] dropPods;
	
	private Camera mainCamera;
	
	public static Movie1Manager instance;
	
	
	public int step = 0;
	public float stepTimer;
	
	private int podLaunched = 0;
	
	public bool end = false;
	
	private Vector3 cameraPosition;
	
	private void nextStep(){
		step ++;
		stepTimer = 0;
	}
	
	void Start()
	{
		instance = this;
		
		dropPods = new KongJiangCang[3];
		
		mainCamera = GetComponentInChildren<Camera>();
		
		mainCamera.transform.position = dockPosition + new Vector3(-108,0,153);
		mainCamera.transform.rotation = Quaternion.Euler(0,16,0);

		
		motherShip.transform.position = dockPosition;
		
		if(GameRoot.cameraSound != null)
		GameRoot.cameraSound.playMusic(GameRoot.cameraSound.musicMovie1, false, 22.3f, 3f);
		GameRoot.mainCamera.enabled = false;
	}
	
	public void OnDisable()
	{
		GameRoot.mainCamera.enabled = true;
		instance = null;
	}
	
	void Update () {
		if(Input.GetMouseButton(0) && PlatformManager.isElmetra())
		{
			step = 3;
		}
		
		
		stepTimer += Time.deltaTime;
		
		if(step == 0){
			if(stepTimer > 8){
				nextStep();
			}
		}else if(step == 1){
			nextStep();
		}else if(step == 2){
			// Pod n launches once stepTimer passes 1 + 0.5n, so at about 1, 1.5 and 2 s. Because
			// podLaunched stops at the array length, each slot is spawned once.
			if(podLaunched < dropPods.Length && stepTimer > 1 + podLaunched * 0.5){
				dropPods[podLaunched] = (Instantiate(dropPodPrefab, motherShip.transform.position, Quaternion.Euler(-90,0,0)) as GameObject).GetComponent<KongJiangCang>();
				
				KongJiangCang podInstance = dropPods[podLaunched];
				
				podInstance.transform.parent = this.transform;
				
				if(podInstance.animation != null){
					AnimationState ani = podInstance.animation["drop0"];
					ani.speed = 0.2f;
					podInstance.animation.Play("drop0");
				}
				
				// Gives left, straight-down and right directions. Each vector has length about
				// 1.414, so all three pods drift at the same rate from speed 70.
				podInstance.init(
					podLaunched == 0 ?
					new Vector3(-1,-1,0) :
					podLaunched == 1 ?
					new Vector3(0,-1.414f,0) :
					new Vector3(1,-1,0), 
					70
					);
				podLaunched ++;
			}
			
			if(stepTimer > 16){
				foreach(KongJiangCang pod in dropPods){
					pod.stop();
				}
				nextStep();
			}
			
		}else if(step == 3){
			nextStep();
			end = true;
		}
	}
	
	public void LateUpdate () {
		if(step == 0){
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position,dockPosition + new Vector3(-108,0,-296), Time.deltaTime * 30);
			cameraPosition = mainCamera.transform.position;
		}else if(step == 2){
			if(stepTimer > 6){
				// After 6 s the camera chases pod 2 from an offset that shifts over time. For
				// example, at 9 s it aims for (-60, -20, -140) from the pod.
				cameraPosition = Vector3.MoveTowards(cameraPosition, dropPods[2].transform.position + new Vector3(-80 + (stepTimer - 5) * 5,-(stepTimer - 5) * 5,-140), 2500 * Time.deltaTime);
				// The shake is added to the camera only, not to cameraPosition, so it never builds
				// up in the chase. sin(15πt) gives 7.5 shakes per second, scaled by (stepTimer -
				// 8)/4, which is 1.25 at 13 s.
				mainCamera.transform.position = cameraPosition + (stepTimer > 13 ? Vector3.up * Mathf.Sin(stepTimer * Mathf.PI * 15) * (stepTimer - 8) / 4  : Vector3.zero);
				mainCamera.transform.LookAt(dropPods[2].transform);
			}else{
				mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position,dockPosition + new Vector3(-108,0,-296), Time.deltaTime * 30);
				cameraPosition = mainCamera.transform.position;
			}
		}
	}

}
