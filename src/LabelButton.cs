/*
 * Caches the first child UILabel and UIButton in Awake for other scripts to use.
 */
using UnityEngine;

public class LabelButton : MonoBehaviour {

    [HideInInspector]
    public UILabel label;
    [HideInInspector]
    public UIButton button;

    void Awake()
    {
        label = GetComponentInChildren<UILabel>();
        button = GetComponentInChildren<UIButton>();
    }
}
