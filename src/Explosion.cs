/*
 * Switches the child particle emitter on at each enable and schedules stopEmit one second later,
 * so each activation gives a one-second burst.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
    public Explosion()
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
		ParticleEmitter e = GetComponentInChildren<ParticleEmitter>();
		if(e){
			e.emit = true;
		}
		// Invoke calls stopEmit by name after one second; disabling before then also stops
		// emission.
		Invoke ("stopEmit",1);

    }
	void stopEmit(){
		ParticleEmitter e = GetComponentInChildren<ParticleEmitter>();
		if(e){
			e.emit = false;
		}
	}
    void OnDisable()
    {
		ParticleEmitter e = GetComponentInChildren<ParticleEmitter>();
		if(e){
			e.emit = false;
		}
    }
}
