/*
 * On enable plays its particle system with children, throws debris through a child ExplotionPart
 * if one exists, and attaches a new distortion effect scaled by explotionScale.
 */
using UnityEngine;

public class HugeExplosion : MonoBehaviour {
    public float explotionScale = 20.0f;

    public HugeExplosion()
    {
    }

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        particle.Play(true);
        ExplotionPart part = gameObject.GetComponentInChildren<ExplotionPart>();
        // Part count (int)(Random.value*3+3) gives 3 for a value of 0.2 and 5 for 0.9.
        if(part)
            part.Explotion(10,500,(int)(Random.value*3+3));

        GameObject window;
        ResourceManager.tryFindPrefab("ExplotionDisortion",out window);
        GameObject obj = Game79Spawner.Spawn(window,false);
        obj.GetComponent<ExplotionDisortion>().scale = explotionScale;

        obj.transform.parent = this.transform;
        obj.transform.localPosition = Vector3.zero;
        // The distortion is centred on the explosion at zero scale; the ExplotionDisortion
        // component receives the target scale.
        obj.transform.localScale = Vector3.zero;
    }

    void OnDisable()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        particle.Stop();
    }
}
