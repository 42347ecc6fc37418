/*
 * Scatters debris: each call spawns the requested number of randomly chosen parts just above the
 * object and pushes them outward with an explosion force.
 */
using UnityEngine;

public class ExplotionPart : MonoBehaviour {
    public GameObject[] m_explotionParts;


	public void Explotion(float radius,float power,int partAmount)
    {
        for (int i = 0; i < partAmount; ++i )
        {
            // Picks a part by random value; with three parts, a value of 0.5 gives index 1.
            GameObject part = m_explotionParts[(int)((Random.value) * m_explotionParts.Length)];
            // Spawn points lie within half a unit of the centre on x and z, one unit above it.
            GameObject obj = Game79Spawner.Spawn(part, new Vector3(transform.position.x+Random.value*1-0.5f,
                                                transform.position.y+1, transform.position.z+Random.value*1-0.5f),
                                                    Quaternion.identity, false);
            // An upwards modifier of 3 makes the parts lift as they fly away from the object's
            // position.
            obj.rigidbody.AddExplosionForce(power,transform.position,radius,3);
        }
    }
}
