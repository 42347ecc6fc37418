using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Jump gate of the stellar system view, facing a neighbouring solar; a tap asks to jump there.
/// </summary>
public class GateServlet : MonoBehaviour
{
    Solar solar;

    public void init(Star star)
    {
        solar = star as Solar;
        TapGesture tapGesture = gameObject.AddComponent<TapGesture>();
        tapGesture.Tapped += onTapped;
    }

    void onTapped(object sender, System.EventArgs e)
    {
        // Outside galaxy view jumpSolar flies back to the galaxy first.
        Universe.getInstance().jumpSolar(solar);
    }
}
