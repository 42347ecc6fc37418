/*
 * A building unit whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class ManorObstacleServlet : BuildingServlet {
	void Start () {
	
	}

	void Update () {
	
	}
}
