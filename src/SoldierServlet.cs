/*
 * Base class for the soldier units, adding an array of buy audio clips to the unit fields.
 */
using UnityEngine;

public class SoldierServlet : UnitServlet{
	public AudioClip[] m_buyAudio;

}
