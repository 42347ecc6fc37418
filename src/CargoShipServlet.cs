using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// 运输船. Flies from its start planet to its target planet between the departure and arrival
/// times; a tap shows the ship to rob.
/// </summary>
public class CargoShipServlet : MonoBehaviour
{
    CargoShip cargoShip;
    Vector3 from;
    Vector3 to;

    public void init(CargoShip cargoShip, Vector3 from, Vector3 to)
    {
        this.cargoShip = cargoShip;
        this.from = from;
        this.to = to;
        transform.localRotation = Quaternion.LookRotation(to - from);
        move();
        TapGesture tapGesture = gameObject.AddComponent<TapGesture>();
        tapGesture.Tapped += onTapped;
    }

    void Update()
    {
        if (cargoShip != null)
        {
            move();
        }
    }

    /// <summary>
    /// Server times are in ms. The ship waits at the start before departure and stays at the
    /// target after arrival; e.g. halfway between the two times it is halfway along.
    /// </summary>
    void move()
    {
        float progress = (float)((GameManager.getInstance().serverTime - cargoShip.deportTime) / (cargoShip.arriveTime - cargoShip.deportTime));
        transform.localPosition = from + (to - from) * Mathf.Clamp01(progress);
    }

    void onTapped(object sender, System.EventArgs e)
    {
        CargoShipOppoInfoUI ui = UIUtil.createComponentUI("CargoShipOppoInfoUI", null, true, false) as CargoShipOppoInfoUI;
        ui.init(cargoShip);
    }
}
