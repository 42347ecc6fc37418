/*
 * An empty PopFVUI subclass that adds no members of its own.
 */
using UnityEngine;

public class MechChoiceUI : PopFVUI {
	

}
