/// <summary>
/// The central star (恒星) of the stellar system view.
/// </summary>
public class SolarServlet : StarServlet
{
}
