/// <summary>
/// Mech unit with no behavior beyond the MechServlet base.
/// </summary>
public class Huanying : MechServlet
{
}
