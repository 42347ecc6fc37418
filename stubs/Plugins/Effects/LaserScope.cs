// Replacement for the LaserScope line effect: a plain stand-in (it is a renderer's effect; nothing is drawn here) that keeps its scroll speed.
using UnityEngine;

/// <summary>A scrolling laser line: a plain stand-in that keeps the speed its texture would scroll at.</summary>
public class LaserScope : MonoBehaviour
{
    /// <summary>How fast the line's texture scrolls; 0 stops it.</summary>
    public float scrollSpeed = 0.5f;
}
