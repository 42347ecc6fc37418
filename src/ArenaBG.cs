/*
 * A PopFVUI subclass whose Start and Update hold no code.
 */
using UnityEngine;

public class ArenaBG : PopFVUI {
	void Start () {
		
	}
	
	void Update () {
		
	}
}
