/*
 * Shows the main ship skill cooldown every frame: the mask height tracks remaining cooldown, the
 * frame is grey while cooling, and a flash plays when the cooldown reaches zero.
 */
using UnityEngine;
using TouchScript.Gestures;

public class MainShipSkillButton : MonoBehaviour {

    public UISprite mask;
    public UISprite frame;
    public FlashAnimation flashAnimation;
    float oldCD = 0;

    // Use this for initialization
    public void init()
    {
        mask.transform.localScale = new Vector3(1, 0, 1);

    }

	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Remaining over maximum cooldown; 3 of 10 seconds leaves the mask at 0.3 height.
        float scale = (BattleManager.getInstance().shipSkillCD / BattleManager.getInstance().shipSkillMaxCD);
        mask.transform.localScale = new Vector3(1, scale, 1);

       
        if (scale == 0)
        {
            frame.color = Color.white;
        }
        else
        {
            frame.color = Color.grey;
        }

        // oldCD holds last frame's value, so the flash starts only on the frame the cooldown drops
        // to zero.
        if( oldCD != 0 &&  BattleManager.getInstance().shipSkillCD == 0){
            flashAnimation.startAnimation(0,0);
        }

        oldCD = BattleManager.getInstance().shipSkillCD;

	}
}
