/*
 * Base for building units; its public working flag lets subclasses pause their ambient effects.
 */
using UnityEngine;

public class BuildingServlet : UnitServlet
{
	public bool working = true;

	protected override void Awake()
	{
		base.Awake();
	}
}
