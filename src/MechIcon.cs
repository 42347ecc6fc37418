using UnityEngine;
using TouchScript.Gestures;
/// <summary>
/// Only logs flicks. The FlickGesture is added on demand, so the prefab does not need one.
/// </summary>
public class MechIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		FlickGesture flickGesture = GetComponent<FlickGesture>();
		if (flickGesture == null) {
			flickGesture = gameObject.AddComponent<FlickGesture>();
		}
		// The handler is subscribed on every enable and removed in OnDisable, so it is never
		// subscribed twice.
		flickGesture.Flicked += flicked;
	}

	void OnDisable()
	{
		FlickGesture flickGesture = GetComponent<FlickGesture>();
		if (flickGesture != null)
			flickGesture.Flicked-=flicked;
	}

	//swipe left right down up
	private void flicked(object sender, System.EventArgs ea)
	{
		Debug.Log("flick");
	}
}
