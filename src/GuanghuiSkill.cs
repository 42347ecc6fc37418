using UnityEngine;

/// <summary>
/// Holds references only and has no behaviour.
/// </summary>
public class GuanghuiSkill : MonoBehaviour {
    public GameObject trail;
    public ParticleSystem explosion;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
