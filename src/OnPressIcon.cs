/*
 * Forwards the pressed object's name to onLongPressDown when a press starts and to onLongPressUp
 * when it is released. Both delegates need to be set.
 */
using UnityEngine;

public class OnPressIcon : MonoBehaviour {
    public GameRoot.VSF onLongPressDown;
    public GameRoot.VSF onLongPressUp;

    public void Start()
    {
        // Assigning with = replaces any onPress handler already on this object's listener.
        UIEventListener.Get(this.gameObject).onPress = OnButtonPress;
    }

    public void OnButtonPress(GameObject go, bool isPressed)
    {
        if (isPressed)
            onLongPressDown(go.name);
        if (!isPressed)
            onLongPressUp(go.name);
    }
}
