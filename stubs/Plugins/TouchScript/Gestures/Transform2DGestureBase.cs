// Replacement for TouchScript's Transform2DGestureBase: the base of the pan and scale gestures. There is no touch device here: the start sends a touch down, its moves (screen deltas) and its lift, and the gesture raises its events from them.
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// A continuous gesture: a touch comes down (SendStart), moves (SendMove) and lifts (SendEnd).
    /// The gesture is recognized once the touch has moved past the subclass's threshold; then the
    /// subclass raises its started, changed and completed events.
    /// </summary>
    public abstract class Transform2DGestureBase : Gesture
    {
        private bool down;
        private bool recognized;
        private Vector2 downPosition;

        /// <summary>How far (pixels) the touch must move from where it came down before the gesture is recognized.</summary>
        internal virtual float ThresholdPixels
        {
            get { return 0f; }
        }

        /// <summary>Whether a touch is down.</summary>
        internal bool IsDown
        {
            get { return down; }
        }

        /// <summary>A touch comes down at a screen position. False when the gesture is disabled or its object inactive.</summary>
        internal bool SendStart(Vector2 screenPosition)
        {
            if (down)
                SendEnd();
            if (!TouchDown(screenPosition))
                return false;
            down = true;
            recognized = false;
            downPosition = screenPosition;
            return true;
        }

        /// <summary>
        /// The touch moves by a screen delta (a touch comes down at the current ScreenPosition first if none is down).
        /// Recognizes the gesture once past the threshold (raising the started event), then raises the changed event.
        /// </summary>
        internal bool SendMove(Vector2 delta)
        {
            if (!down && !SendStart(ScreenPosition))
                return false;
            if (!isActiveAndEnabled)
                return false;
            TouchMove(ScreenPosition + delta);
            if (!recognized)
            {
                if ((ScreenPosition - downPosition).magnitude < ThresholdPixels)
                    return false;
                recognized = true;
                OnStarted();
            }
            OnChanged();
            return true;
        }

        /// <summary>The touch lifts: raises the completed event if the gesture was recognized.</summary>
        internal bool SendEnd()
        {
            if (!down)
                return false;
            down = false;
            bool was = recognized;
            recognized = false;
            if (was)
                OnCompleted();
            return was;
        }

        /// <summary>The gesture has been recognized.</summary>
        internal virtual void OnStarted()
        {
        }

        /// <summary>The touch moved while the gesture is recognized.</summary>
        internal virtual void OnChanged()
        {
        }

        /// <summary>The touch lifted after the gesture was recognized.</summary>
        internal virtual void OnCompleted()
        {
        }

        private void OnDisable()
        {
            down = false;
            recognized = false;
        }
    }
}
