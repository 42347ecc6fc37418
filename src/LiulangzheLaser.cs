/*
 * Draws a beam from this object to a world-space target. fire sets the target, plays the beam and
 * opens a three-second window in which Update re-aims it and moves a glowing core from the emitter
 * toward the target. look only changes the target, setDamageRate sets the core's size and speed,
 * and enable and disable put the core back at the origin.
 */
using UnityEngine;

public class LiulangzheLaser : MonoBehaviour {

	public ParticleSystem hitPoint;
	public ParticleSystem laser;
	public ParticleSystem core;
	private float             damageRate;
    private Vector3 target;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // With no BattleManager instance the laser destroys its own object.
        if (BattleManager.getInstance() == null)
        {
            Destroy(gameObject);
            return;
        }
        // moveCore counts down on battle delta time from the three seconds set in fire; only
        // within it does the beam re-aim and the core move.
        if (moveCore > 0)
        {
            adjustLaser();
            moveCore -= BattleManager.getInstance().getDeltaTime();
            // When the core has reached the target it snaps back with emission off, so the next
            // frame starts a new trip.
            if (coreProcess == 1)
            {
                core.particleSystem.emissionRate = 0;
                core.transform.localPosition = Vector3.zero;
                coreProcess = 0;
            }
            else
            {
                core.particleSystem.emissionRate = 6;
                // Progress grows at 2×damageRate per second on Time.deltaTime; a rate of 1 crosses
                // in half a second.
                coreProcess += (damageRate) * Time.deltaTime * 2;
                core.transform.position = (target - transform.position) * coreProcess + transform.position;
                if (coreProcess >= 1)
                {
                    coreProcess = 1;
                    core.particleSystem.emissionRate = 0;
                }
            }
        }	
	}

    /// <summary>
    /// Recentres on the parent, faces the target and sets the beam's length scale to minus distance
    /// over start size, so distance 10 with size 2 gives -5.
    /// </summary>
    void adjustLaser()
    {
        transform.localPosition = Vector3.zero;

        Vector3 delta = target - transform.position;
        transform.LookAt(target);

        (laser.renderer as ParticleSystemRenderer).lengthScale = -delta.magnitude / laser.startSize;
        hitPoint.transform.position = target;
    }

	public void setDamageRate(float damageRate)
    {
		this.damageRate = damageRate;
        // Core size is 0.8 times the rate, so a rate of 2 gives 1.6.
        if (core != null)
		    core.startSize = 0.8f*damageRate;
		adjustLaser();
	}

    void OnEnable()
    {
        core.Stop(true);
        core.particleSystem.emissionRate = 0;
        core.transform.localPosition = Vector3.zero;

    }

    float coreProcess;
    public void fire(Transform source, Vector3 target)
    {
        this.target = target;
        laser.Play(true);
        moveCore = 3;
		adjustLaser();
	}

    float moveCore;

    /// <summary>
    /// Only stores the target; the beam follows it while moveCore is positive.
    /// </summary>
    public void look(Vector3 target)
    {
        this.target = target;
    }

    void OnDisable(){
        laser.Stop(true);
        core.particleSystem.emissionRate = 0;
        core.transform.localPosition = Vector3.zero;
    }
}
