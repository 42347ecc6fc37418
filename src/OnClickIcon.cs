/*
 * Forwards NGUI's OnClick to onClick with this GameObject's name. onClick has to be assigned
 * before a click.
 */
using UnityEngine;

public class OnClickIcon : MonoBehaviour {
	public GameRoot.VSF onClick;

	public void OnClick () {
		onClick(name);
	}
}
