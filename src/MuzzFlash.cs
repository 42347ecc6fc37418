/*
 * Flickers a muzzle flash by randomly showing its renderer each frame at a random roll, with a
 * static count shared by all flashes limiting how many show at once.
 */
using UnityEngine;

public class MuzzFlash : MonoBehaviour {

    static int renderAmount = 0;

	void Start () 
	{
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.timeScale > 0)
        {
            if (renderer.enabled)
            {
                renderAmount--;
            }
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(0f, 90f));
            // Shown about half the time, and only while fewer than 10 flashes are counted as
            // visible.
            renderer.enabled = renderAmount < 10 && Random.value > 0.5f;
            if (renderer.enabled)
            {
                renderAmount++;
            }
        }
	}

    void OnDestroy() 
    {
        if(renderer.enabled)
        {
            renderAmount--;
        }
    }
}
