/*
 * Base class for the mech units, adding a skill sound, a skill bullet and a skill hit effect to
 * the unit fields.
 */
using UnityEngine;

public class MechServlet : UnitServlet{
	public AudioClip m_skillAudio;	// 技能audio
	public GameObject skillBullet;
	public GameObject skillHitEffect;
}
