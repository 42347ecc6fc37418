using UnityEngine;

/// <summary>
/// Kinds of range ring a manor building shows when selected. ManorUnitServlet.showRangeIndicator
/// loads the attack ring for type 0 and the shield ring for any other type.
/// </summary>
public class ManorRangeIndicator : MonoBehaviour
{
	public const int RANGE_INDICATOR_TYPE_ATTACK = 0;
	public const int RANGE_INDICATOR_TYPE_BETA_SHIELD = 1;
}
