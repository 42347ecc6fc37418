/*
 * A click passes this GameObject's name to onClick, which must be set.
 */
using UnityEngine;

public class SimpleHeroPortrait : MonoBehaviour 
{
	public GameRoot.VSF onClick;
	
	public void OnClick()
	{
		onClick(gameObject.name);
	}
}
