/*
 * Building servlet that only adds a public muzzle flash object reference.
 */
using UnityEngine;

public class AutoTurret : BuildingServlet
{
    public GameObject muzzleFlashFront;

}
