/*
 * On each tap of this object's TapGesture, logs the object's name and the 3D hit point, and
 * ignores hits that carry no 3D point.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Hit;

public class ET01 : MonoBehaviour
{
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler off while the object
        // is disabled. It also stops the handler being added twice when the object is re-enabled.
        GetComponent<TapGesture>().Tapped += tap;
    }

    private void OnDisable()
    {
        GetComponent<TapGesture>().Tapped -= tap;
    }

    private void tap(object sender, EventArgs e)
    {
        var t = sender as TapGesture;
        ITouchHit hit;
        t.GetTargetHitResult (out hit);
        var point3d = hit  as ITouchHit3D;
        if( point3d == null)
        {
            return;
        }
        Debug.Log("TAP:" + t.gameObject.name);
        Debug.Log("["+point3d.Point.x + ","+point3d.Point.y+","+point3d.Point.z+"]");
    }
}
