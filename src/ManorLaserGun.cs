/*
 * On each left click, casts a ray from the main camera through the cursor, up to 500 units. If the
 * hit object or one of its children holds a Forcefield_Mobile, it triggers that field's hit effect
 * at the impact point.
 */
using UnityEngine;

public class ManorLaserGun : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) 
		{	
			RaycastHit hit;
			Ray ray = GameRoot.mainCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 500))
			{
                Forcefield_Mobile ff = hit.transform.gameObject.GetComponentInChildren<Forcefield_Mobile>();
                if (ff != null)
                {
                    ff.OnHit(hit.point, 0.9f);
                }
			}
		}
	}
}
