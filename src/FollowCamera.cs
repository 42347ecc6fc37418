/*
 * Copies the assigned camera's position and rotation onto this object every frame.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {

	public Camera followCamera;

	public FollowCamera() {
	}

	// Use this for initialization
	void Start () {
	
	}

    void Update(){
    	this.transform.position = followCamera.transform.position;
    	this.transform.rotation = followCamera.transform.rotation;
    }

}
