// Replacement for TouchScript's PanGesture: raises PanStarted, Panned and PanCompleted as the start sends a touch's down, moves and lift (no touch device here); the pan starts once the touch has moved MovementThreshold centimetres.
using System;

namespace TouchScript.Gestures
{
    /// <summary>A drag on the object. ScreenPosition and PreviousScreenPosition give each move.</summary>
    public class PanGesture : Transform2DGestureBase
    {
        /// <summary>Pixels per centimetre of the screen (a 96 dpi screen).</summary>
        internal const float PixelsPerCentimetre = 96f / 2.54f;

        private float movementThreshold = 0.5f;

        public event EventHandler<EventArgs> PanStarted;
        public event EventHandler<EventArgs> Panned;
        public event EventHandler<EventArgs> PanCompleted;

        /// <summary>How far (centimetres) the touch must move before the pan starts.</summary>
        public float MovementThreshold
        {
            get { return movementThreshold; }
            set { movementThreshold = value; }
        }

        internal override float ThresholdPixels
        {
            get { return movementThreshold * PixelsPerCentimetre; }
        }

        internal override void OnStarted()
        {
            Raise(PanStarted);
        }

        internal override void OnChanged()
        {
            Raise(Panned);
        }

        internal override void OnCompleted()
        {
            Raise(PanCompleted);
        }
    }
}
