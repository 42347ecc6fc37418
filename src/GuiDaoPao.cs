/// <summary>
/// Building unit with no behavior beyond the BuildingServlet base.
/// </summary>
public class GuiDaoPao : BuildingServlet
{
}
