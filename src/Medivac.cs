using UnityEngine;

/// <summary>
/// A soldier unit that adds nothing to the inherited soldier behaviour.
/// </summary>
public class Medivac : SoldierServlet{
	
}
