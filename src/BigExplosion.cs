using UnityEngine;

public class BigExplosion : MonoBehaviour {
    public BigExplosion()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays the child systems as well on every enable, so pooled reuse replays the effect.
    /// </summary>
    void OnEnable()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        particle.Play(true);
    }

    void OnDisable()
    {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        particle.Stop();
    }
}
