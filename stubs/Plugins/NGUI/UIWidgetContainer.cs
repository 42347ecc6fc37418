// Replacement for NGUI's UIWidgetContainer: the common base of NGUI's interactive containers (buttons, grids, toggles, bars, popup lists); it adds nothing.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
