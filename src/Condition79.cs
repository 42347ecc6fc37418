/*
 * Declares a class holding only a private time and a rectangular area.
 */
using UnityEngine;

public class Condition79 {

	private float time;
	private Rect area;
}
