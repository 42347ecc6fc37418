/*
 * Closes the enclosing UI: clicking this object destroys its parent GameObject.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{ 	
	// Use this for initialization
	void Start ()
	{ 		
		UIEventListener.Get(gameObject).onClick = CloseUI;
	}
	
	void CloseUI(GameObject go)
	{ 
		GameObject gameObject = go.transform.parent.gameObject; 
		Destroy(gameObject);
	}

}
