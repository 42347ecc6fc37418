using UnityEngine;

/// <summary>
/// Base of the battle scene's servlets that are not units themselves, such as BattleTeamServlet.
/// </summary>
public class BattleServlet : MonoBehaviour {
}
