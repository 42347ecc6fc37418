/*
 * A mech unit with no behaviour beyond what it inherits from MechServlet.
 */
using UnityEngine;

public class Shandian : MechServlet {

}
