/*
 * Planet cannon strike run as a timed sequence in Update. After a 0.3 second wait, seven small
 * lasers in a ring converge on the centre while the main laser drops from above and dust starts;
 * after one more second the small lasers stop and the sequence idles. OnEnable builds the ring
 * once, then resets positions, particles and step, so every enable replays it.
 */
using UnityEngine;

public class PlanetCannon : MonoBehaviour {
	private static readonly int SMALL_AMOUNT  = 7;
	private static readonly float SMALL_RADIUS = 4;
	private static readonly float BIG_RADIUS = 8;
	
	ParticleSystem[] smallLaserList;
	
	float timer = 0;
	/// <summary>
	/// step is 0 for the wait, 1 for the strike, 2 for idle; timer restarts at each change.
	/// </summary>
	int step = 0;
	
    public GameObject smallLaserPrefab;
    public ParticleSystem laser;
    public ParticleSystem dust;
    public bool big;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        if (step == 0)
        {
            if (timer > 0.3f)
            {
                step = 1;
                timer = 0;
            }
        }
        else if(step == 1) 
        {
				// Small lasers play for the first 0.7 seconds of step 1 and stop after that.
				foreach(ParticleSystem ps in smallLaserList)
				{
						if(timer < 0.7f)
						{
								if(ps.isStopped)
                                    ps.Play(true);
						}
						else 
						{
								if(ps.isPlaying)
                                    ps.Stop(true);
						}
						// At SMALL_RADIUS/0.7 per second a radius-4 ring reaches the centre in 0.7
						// seconds, while a big radius-8 ring gets only halfway.
						ps.transform.localPosition = Vector3.MoveTowards(ps.transform.localPosition,Vector3.zero,(SMALL_RADIUS/0.7f)*Time.deltaTime);
				}
				if(timer > 0.8)
				{
                    if(laser.isStopped)
                    {
                        laser.Play(true);
                    }
                    
						
						// Starting 50 units up at 500 units per second, the laser lands in 0.1
						// seconds.
						laser.transform.localPosition = Vector3.MoveTowards(laser.transform.localPosition, Vector3.zero,(500)*Time.deltaTime);
                  
                        if(dust.isStopped)
                        {
                            dust.Play(true);
                        }
				}
				
				if(timer >1)
				{
						foreach(ParticleSystem ps in smallLaserList)
						{
                            ps.Stop(true);
						}
						timer = 0;
						step = 2;
				}
						
		}else if(step == 2){
				
		}
		
	}
	
	public void nextLogicFrame()
	{
		
	}
	
	void OnDisable(){
	}
	void OnEnable(){
	    // Small lasers are spawned and parented only on the first enable and reused afterwards.
	    if (smallLaserList == null)
	    {
	        smallLaserList = new ParticleSystem[SMALL_AMOUNT];
	        for (int i = 0; i < SMALL_AMOUNT; ++i)
	        {
	            GameObject lobj = Game79Spawner.Spawn(smallLaserPrefab, false);
	            smallLaserList[i] = lobj.GetComponent<ParticleSystem>();
	            lobj.transform.parent = transform;
	        }
	    }
	    int index = 0;
		foreach(ParticleSystem ps in smallLaserList)
		{
		    // Integer division makes the step 51 degrees, placing lasers at 0, 51, up to 306
		    // degrees.
		    ps.transform.localPosition = Quaternion.Euler(0, index * (360 / SMALL_AMOUNT), 0) * Vector3.forward * (big ? BIG_RADIUS : SMALL_RADIUS);
		    ps.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			index++;
		}
		
        dust.Stop(true);
        laser.transform.localPosition = Vector3.up*50;
		
        laser.Stop(true);
		
		timer = 0;
		step = 0;
		
	}
	
	
}
