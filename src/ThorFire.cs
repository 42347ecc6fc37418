using UnityEngine;

/// <summary>
/// Turns the legacy emitter on or off with the object, and it needs one on this object.
/// </summary>
public class ThorFire : MonoBehaviour {
    public ThorFire()
    {
    }

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void OnEnable()
	{
		ParticleEmitter emitter  = GetComponent<ParticleEmitter>();
		emitter.emit = true;
	}
	void OnDisable()
	{
		ParticleEmitter emitter  = GetComponent<ParticleEmitter>();
		emitter.emit = false;
	}
}
