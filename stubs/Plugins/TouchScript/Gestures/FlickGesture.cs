// Replacement for TouchScript's FlickGesture: raises Flicked when the start sends it a touch (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A quick swipe on the object.</summary>
    public class FlickGesture : Gesture
    {
        public event EventHandler<EventArgs> Flicked;

        /// <summary>A touch at a screen position: raises Flicked. False when the gesture is disabled or its object inactive.</summary>
        internal bool Send(Vector2 screenPosition)
        {
            if (!TouchDown(screenPosition))
                return false;
            Raise(Flicked);
            return true;
        }
    }
}
