// Replacement for NGUI's UIAtlas: only the type, as the type of UISprite.atlas (the game never sets an atlas here).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
