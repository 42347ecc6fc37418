/*
 * Moves a particle trail from a source object toward a target at 150 units a second, and fires the
 * callback once when it arrives or has no target.
 */
using UnityEngine;

public class JumpTrail : MonoBehaviour {
    private GameRoot.VVF callBack;
    private GameObject target;

	void Start () {
	
	}
	
	void Update () {
        if (target != null && transform.position != target.transform.position)
        {
            if (particleSystem.isStopped)
            {
                particleSystem.Play();
            }
            particleSystem.emissionRate = 6;
            // At 60 fps this is a step of 2.5 units a frame, and MoveTowards never passes the
            // target.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 150 * Time.deltaTime);
        }
        else
        {
            if (callBack != null)
            {
                callBack();
            }
            callBack = null;

            particleSystem.Stop();
        }
	}

    public void jump(GameObject source, GameObject target, GameRoot.VVF callback)
    {
        this.callBack = callback;
        // Emission is zeroed before the snap to the source; Update sets it back to 6 once the
        // trail moves.
        particleSystem.emissionRate = 0;
        transform.position = source.transform.position;
        this.target = target;
    }

}
