using UnityEngine;

/// <summary>
/// A weapon part mounted on a super mech's body (cannon, missile pod, drone bay). It is a unit
/// model of its own; the body hands it to setSubUnitServlets so it poses along with the body, and
/// its subclasses give the open and close poses it plays.
/// </summary>
public class WeaponServlet : UnitServlet {
}
