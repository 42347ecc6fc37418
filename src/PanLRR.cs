/*
 * Turns this object about its local Y axis while a pan gesture on it drags horizontally.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class PanLRR : MonoBehaviour
{
	public float speed=1f;

	void Start ()
	{

	}
	
	void Update ()
	{

	}

	void OnEnable ()
	{
		GetComponent<SimplePanGesture> ().Panned += lrr;
	}
	void OnDisable ()
	{
		GetComponent<SimplePanGesture> ().Panned -= lrr;
	}
	public void lrr (object sender, EventArgs e)
	{
		var t = sender as SimplePanGesture;
		// A delta x of 10 at speed 1 turns it by -5 degrees.
		transform.localRotation *= Quaternion.Euler (0, -0.5f * t.LocalDeltaPosition.x*speed, 0);

	}


}
