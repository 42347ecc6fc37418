/// <summary>
/// Contract with a single callback, onManorLogicFrame, for manor logic frame updates.
/// </summary>
public interface ManorServlet
{
    void onManorLogicFrame();
}
