/// <summary>
/// A building unit with no behaviour beyond what it inherits from BuildingServlet.
/// </summary>
public class MissleTurret : BuildingServlet {
	
}
