/*
 * Declares an empty helper class with only a parameterless constructor.
 */
using UnityEngine;

public class BattlePhysicUtil
{
	
	public BattlePhysicUtil ()
	{
	}
}
