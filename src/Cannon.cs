/*
 * Building unit exposing left and right gun transforms for scene assignment.
 */
using UnityEngine;

public class Cannon : BuildingServlet
{
	public Transform leftGun;

	public Transform rightGun;
}
