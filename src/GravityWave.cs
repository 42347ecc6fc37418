/*
 * Plays every child particle system when the object is enabled and stops them when it is disabled,
 * so each activation restarts the whole wave effect.
 */
using UnityEngine;

public class GravityWave : MonoBehaviour {
    public GravityWave()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDisable()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in particleSystems)
        {
            p.Stop();
        }
    }
    public void OnEnable()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in particleSystems)
        {
            p.Play();
        }
    }
}
