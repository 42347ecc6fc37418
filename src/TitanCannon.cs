/*
 * A Cannon subclass with no members of its own.
 */
using UnityEngine;

public class TitanCannon : Cannon {
	
}
