/*
 * Calls the onClick delegate with this GameObject's name when the button is clicked.
 */
using UnityEngine;

public class AttackButton : MonoBehaviour {
	public GameRoot.VSF onClick;

	public void OnClick(){
		onClick (gameObject.name);
	}
}
