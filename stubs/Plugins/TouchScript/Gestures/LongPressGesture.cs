// Replacement for TouchScript's LongPressGesture: raises LongPressed when the start sends it a touch (no touch device here); a sent long press counts as held long enough.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A touch held on the object.</summary>
    public class LongPressGesture : Gesture
    {
        public event EventHandler<EventArgs> LongPressed;

        /// <summary>A touch at a screen position: raises LongPressed. False when the gesture is disabled or its object inactive.</summary>
        internal bool Send(Vector2 screenPosition)
        {
            if (!TouchDown(screenPosition))
                return false;
            Raise(LongPressed);
            return true;
        }
    }
}
