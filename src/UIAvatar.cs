using UnityEngine;

public class UIAvatar : UIButton {

	public GameObject parent;	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update (){}

	/// <summary>
	/// Notification sent by UICamera objects.
	/// </summary>
	public void OnPress (bool isPressed)
	{
		// Passes the press straight to UIButton so the avatar reacts like any other button.
		base.OnPress(isPressed);
	}
}
