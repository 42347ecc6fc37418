// Replacement for TouchScript's TapGesture: raises Tapped when the start sends it a touch (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A tap on the object.</summary>
    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;

        /// <summary>A touch at a screen position: raises Tapped. False when the gesture is disabled or its object inactive.</summary>
        internal bool Send(Vector2 screenPosition)
        {
            if (!TouchDown(screenPosition))
                return false;
            Raise(Tapped);
            return true;
        }
    }
}
