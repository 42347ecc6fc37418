// Replacement for TouchScript's PressGesture: raises Pressed when the start sends it a touch (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A touch coming down on the object.</summary>
    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        /// <summary>A touch at a screen position: raises Pressed. False when the gesture is disabled or its object inactive.</summary>
        internal bool Send(Vector2 screenPosition)
        {
            if (!TouchDown(screenPosition))
                return false;
            Raise(Pressed);
            return true;
        }
    }
}
