/*
 * Pans a camera rig by touch. Horizontal drag slides the rig along x at once, while vertical drag
 * builds up and moves a target z in steps. Update eases the rig's z toward that target and copies
 * the rig's pose onto the main camera every frame. Start must run before any pan, since it seeds
 * targetZ from the rig.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class ArmyChoiceDepot : MonoBehaviour {
	public Transform cameraPosition;
	static readonly int MINZ = -19;
	bool panning = false;
	float zOffset = 0; 
	float targetZ;
	// Use this for initialization
	void Start () {
		var simplePan = gameObject.AddComponent<PanGesture>();
		simplePan.Panned += onBackgroundPan;
		simplePan.PanCompleted += onBackgroundPanCompleted;
		targetZ = cameraPosition.position.z;
	}

	void onBackgroundPanCompleted (object sender, System.EventArgs e)
	{
		zOffset = 0;
		panning = false;
	}

	void onBackgroundPan (object sender, System.EventArgs e)
	{
		panning = true;
		var gesture = sender as PanGesture;
		var offsetX = gesture.ScreenPosition.x - gesture.PreviousScreenPosition.x;
		var offsetY = gesture.ScreenPosition.y - gesture.PreviousScreenPosition.y;
		var x_forward = offsetX * 0.05f;
		zOffset += offsetY * 0.1f;
		// At 0.1 per pixel, about 70 pixels of vertical drag push zOffset past 7. targetZ then
		// jumps by the whole offset and is kept within -19 to -5.
		if(Mathf.Abs(zOffset) > 7){
			targetZ -= zOffset;
			zOffset = 0;
			if(targetZ < 0 + MINZ){
				targetZ = 0 + MINZ;
			}
			if(targetZ > 14 + MINZ){
				targetZ = 14 + MINZ;
			}
		}
		cameraPosition.position = new Vector3(cameraPosition.position.x - x_forward, cameraPosition.position.y, cameraPosition.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		GameRoot.mainCamera.transform.position = cameraPosition.position;
		GameRoot.mainCamera.transform.rotation = cameraPosition.rotation;
		if(targetZ != cameraPosition.position.z){
			float z = Util.pushTo(cameraPosition.position.z , targetZ , 2 , 1);
			cameraPosition.position = new Vector3(cameraPosition.position.x , cameraPosition.position.y , z);
		}
	}
}
