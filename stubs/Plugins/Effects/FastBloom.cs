// Replacement for the FastBloom image effect: a plain stand-in (it is a renderer's effect; nothing is drawn here), enabled and disabled like any script.
using UnityEngine;

/// <summary>The camera's bloom: a plain stand-in, on while enabled.</summary>
public class FastBloom : MonoBehaviour
{
}
