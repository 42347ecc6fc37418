using UnityEngine;

/// <summary>
/// No behaviour.
/// </summary>
public class LightWall : MonoBehaviour {
    public LightWall()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
	
	}
    // Update is called once per frame
    void Update()
    {
	
	}
}
