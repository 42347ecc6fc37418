/*
 * Plays an assembly animation on enable and throws random sparks with a light flicker and a sound
 * every 3 to 5 seconds. over() crossfades to a closing clip and removes the object 2.3 seconds
 * later.
 */
using UnityEngine;

public class BuildingAssembly : MonoBehaviour {
	public ParticleEmitter spark;
	public Animation ani;
	public AudioClip[] audioList;
	
	float overCount = 0;
	public void over(){
		ani.CrossFade("7");
		overCount = 2.3f;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		ani = GetComponentInChildren<Animation>();
		ani.Play("3");
		ani.PlayQueued("5");
	}
	float nextSpark = 0;
	public Light sparkLight;
	float lightFlash = 0;
	// Update is called once per frame
	void Update () {
		if(overCount > 0){
			overCount -= Time.deltaTime;
			if(overCount <= 0){
				Game79Spawner.Destroy(gameObject, false);
			}
		}
		// spark
		if(nextSpark <= 0){
			// f lies in -1 to 0, so x is 0 to 1.5 on a random side, y is 0.3 to 1.5 and z is -1.5
			// to 0.
			var f = -Random.value*1;
			spark.transform.localPosition = new Vector3((1+f)*(Random.value>0.5?1:-1),Random.value*0.8f + 0.2f,f) * 1.5f;
			spark.emit = true;
			nextSpark = Random.value * 2 + 3;
			// flash
			lightFlash = 0.3f;
			sparkLight.intensity = 8;
			// play audio
			var audio = GetComponent<AudioSource>();
			audio.clip = audioList[(int)(Random.value*audioList.Length)];
			audio.volume = GameRoot.cameraSound.soundVolume;
			audio.Play();
		} else {
			// The 0.3-second flash runs bright (9), then off, then 8, before dropping to 0.
			if(lightFlash >0){
				lightFlash -= Time.deltaTime;
				if(lightFlash <0.1f){
					sparkLight.intensity = 8;
				} else if(lightFlash < 0.2f){
					sparkLight.intensity = 0;
				} else {
					sparkLight.intensity = 9;
				}
			}else {
				sparkLight.intensity = 0;
			}
			spark.emit = false;
		}
		nextSpark -= Time.deltaTime;
	}
}
