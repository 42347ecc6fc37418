// Replacement for TouchScript's ReleaseGesture: raises Released when the start sends it a touch (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A touch lifted from the object.</summary>
    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        /// <summary>A touch at a screen position: raises Released. False when the gesture is disabled or its object inactive.</summary>
        internal bool Send(Vector2 screenPosition)
        {
            if (!TouchDown(screenPosition))
                return false;
            Raise(Released);
            return true;
        }
    }
}
