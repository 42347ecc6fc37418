/*
 * Skill icon that circles a unit's health bar on the UI. It sits 100 units from the bar in the
 * direction given by rotation, in radians. Until arrived is set, it glides toward that point each
 * frame. Clicking it asks BattleManager to cast the unit's skill and clears the battle UI layer.
 */
using UnityEngine;

public class MechBattleIcon : MonoBehaviour {

    [HideInInspector]
    public BattleMechServlet battleMechServlet;
    [HideInInspector]
    public float rotation;

    public UISprite icon;
    public LineRenderer line;

    private bool arrived = false;

    public void onClick()
    {
        BattleManager.getInstance().clickCastSkill(this.battleMechServlet);
        BattleManager.getInstance().getBattleUI().clearLayer();
    }
	void Start () {
	
	}
	void Update ()
    {
        Vector2 pos = battleMechServlet.unitServlet.getHPBarPositionOnUI();
        pos += new Vector2(Mathf.Cos(rotation) * 100.0f, Mathf.Sin(rotation) * 100.0f);
        if (transform.localPosition.x != pos.x || transform.localPosition.y != pos.y)
        {
            if (arrived == true)
            {
                // Once arrived is true, the icon snaps straight to the target each frame.
                transform.localPosition = pos;
            }
            else
            {
                // The speed grows with distance, so the icon slows as it closes in. At 40 units
                // away it moves 600 units per second, and below 10 units the floor keeps it at 150
                // units per second, so it still reaches the target.
                float dis = (new Vector2(transform.localPosition.x, transform.localPosition.y) - pos).magnitude;
                if (dis < 10.0f)
                {
                    dis = 10.0f;
                }
                transform.localPosition = Vector3.MoveTowards
                    (
                        transform.localPosition,
                        pos,
                        dis * 15f * Time.deltaTime
                    );
            }

        }
	}
}
