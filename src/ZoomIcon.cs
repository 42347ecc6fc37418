/*
 * Gives an icon a short pulse on hit: for 0.2 seconds its scale follows a sine bump, reaching 1.5
 * times its starting size halfway (timer 0.1) and returning to 1 at the end.
 */
using UnityEngine;


public class ZoomIcon : MonoBehaviour {
    private float iconSize;
    private float hitTimer;
	// Use this for initialization
	void Start () {
        iconSize = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
        if (hitTimer > 0)
        {
            hitTimer -= Time.deltaTime;

            if (hitTimer < 0)
            {
                hitTimer = 0;
            }
            transform.localScale = Vector3.one * iconSize * (Mathf.Sin(hitTimer / 0.2f * Mathf.PI) / 2 + 1);
        }
	}

    public void hit()
    {
        hitTimer = 0.2f;
    }
}
