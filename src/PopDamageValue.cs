/*
 * Floating damage number on the screen root. create places it, shows the damage truncated to an
 * integer and picks a random sideways drift. Update then moves it by a fixed step on each frame,
 * so its speed depends on the frame rate.
 */
using UnityEngine;

public class PopDamageValue : MonoBehaviour {

	public UILabel label;
    private float offsetSpeed;
    private float asendSpeed;
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
		transform.localPosition += new Vector3(offsetSpeed, asendSpeed, 0);
	}

    public void tweenShrink()
    {
        // Scales the label to 0.9 over 0.1 seconds.
        TweenScale.Begin(gameObject, 0.1f, new Vector3(0.9f, 0.9f, 0.9f));
    }

    public static PopDamageValue create(float dmgValue,Vector3 pos)
    {
        PopDamageValue popDamageValue = UIUtil.createComponentUI("PopDamageValue", GameRoot.screen, false) as PopDamageValue;
        popDamageValue.transform.localPosition = pos;
        popDamageValue.label.text = ((int)dmgValue).ToString();
        // The integer Random.Range excludes its maximum, so this gives -1.0 to 0.98 units of
        // sideways drift per frame.
        popDamageValue.offsetSpeed = Random.Range(-50, 50) / 50.0f;
        popDamageValue.asendSpeed = 1;
        return popDamageValue;
    }

}
