// Replacement for TouchScript's ScaleGesture: raises Scaled with LocalDeltaScale when the start sends a pinch's scale step (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>A pinch on the object. LocalDeltaScale is the step's ratio: 1 is no change, above 1 spreads.</summary>
    public class ScaleGesture : Transform2DGestureBase
    {
        private float localDeltaScale = 1f;

        public event EventHandler<EventArgs> Scaled;

        /// <summary>The ratio of the last scale step (1 when none).</summary>
        public float LocalDeltaScale
        {
            get { return localDeltaScale; }
        }

        /// <summary>
        /// One scale step of the pinch by a ratio (a pinch comes down at the current ScreenPosition first if none is
        /// down): raises Scaled with LocalDeltaScale set to the ratio.
        /// </summary>
        internal bool SendScale(float deltaScale)
        {
            if (!IsDown && !SendStart(ScreenPosition))
                return false;
            if (!isActiveAndEnabled)
                return false;
            localDeltaScale = deltaScale;
            Raise(Scaled);
            localDeltaScale = 1f;
            return true;
        }
    }
}
