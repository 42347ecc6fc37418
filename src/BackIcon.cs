/*
 * Calls the parameterless onClick delegate when the icon is clicked.
 */
using UnityEngine;

public class BackIcon : MonoBehaviour {
	public GameRoot.VVF onClick;
	
	public void OnClick(){
		onClick ();
	}
}
