using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// A star's model inside the stellar system view. StellarSystem spawns the model and places it;
/// a tap brings the camera up to the star.
/// </summary>
public class StarServlet : MonoBehaviour
{
    public Star star;

    public void init(Star star)
    {
        this.star = star;
        TapGesture tapGesture = gameObject.AddComponent<TapGesture>();
        tapGesture.Tapped += onTapped;
    }

    protected virtual void onTapped(object sender, System.EventArgs e)
    {
        Universe.getInstance().showStar(this);
    }
}
