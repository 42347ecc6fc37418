/*
 * Collects, at an interval set by the load balancer, the colliders on the units layer within
 * scanRadius whose battle unit has the same flying flag as this scanner, and exposes them as a
 * snapshot array. It registers with the navigation scanner balancer when started or enabled and
 * unregisters when disabled.
 */
using System.Collections.Generic;
using System.Linq;
using Apex;
using Apex.LoadBalancing;
using Apex.WorldGeometry;
using UnityEngine;
using Apex.Services;

public class AvoidScanner79 : ExtendedMonoBehaviour, ILoadBalanced
{
	List<Collider> _units;

	public bool isFlying;
	
	public float scanInterval = 0.1f;
	
	public float scanRadius = 12f;

	bool ILoadBalanced.repeat
	{
		// Keeps the scan rescheduled only while this component is enabled.
		get { return enabled; }
	}

	float? ILoadBalanced.ExecuteUpdate(float deltaTime, float nextInterval)
	{
		_units.Clear();
		var units = UnityServices.physics.OverlapSphere(transform.position, scanRadius, (int)Layers.units);
		foreach (var unit in units)
		{
			var unitServlet = unit.GetComponent<BattleUnitServlet> ();
			if (unitServlet != null && isFlying == unitServlet.getAttrBasic()._isFlying) {
				_units.Add (unit);
			}

		}

		return scanInterval;
	}


    public Collider[] Units
    {
        get 
		{
			return _units.ToArray ();
		}
    }

    protected override void OnStartAndEnable()
    {
        _units = new List<Collider>();
        NavLoadBalancer.scanners.Add(this, scanInterval);
    }

    void OnDisable()
    {
        NavLoadBalancer.scanners.Remove(this);
    }

	
}
