/*
 * Every frame, turns this object to face lookAtTarget whenever one is assigned.
 */
using UnityEngine;

//锁定打击对象脚本
public class LookAt : MonoBehaviour {
	public  Transform lookAtTarget;	
	void Start () {	
	}
	
	void Update () {
        if (lookAtTarget != null)
        {
		    transform.LookAt (lookAtTarget);
        }
	}

}
