/*
 * Long-press tooltip: while the object is held, Update adds frame time and after 0.3 seconds shows
 * the tip with text and destription once. Releasing clears the timer and removes the tip.
 */
using UnityEngine;

public class PressTip : MonoBehaviour
{
    private bool isPress;
    private float timeToPress = 0.3f;
    private float timeAccumulation;
    public string text = string.Empty;
    public string destription = string.Empty;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onPress = iconOnPress;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPress)
        {
            timeAccumulation = timeAccumulation + Time.deltaTime;
            if (timeAccumulation >= timeToPress)
            {
                isPress = false;
                TipUtil.createPressTip(transform.gameObject, text, destription);
            }
        }
    }

    public void iconOnPress(GameObject icon, bool onPress)
    {
        // This handles both press and release; the timer resets only on release, so each new press
        // starts counting from zero.
        isPress = onPress;

        if (isPress == false)
        {
            isPress = false;
            timeAccumulation = 0;
            TipUtil.removePressTip();
        }
    }
}
