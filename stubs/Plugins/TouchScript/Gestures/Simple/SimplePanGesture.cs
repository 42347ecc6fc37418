// Replacement for TouchScript's SimplePanGesture: raises Panned with LocalDeltaPosition (the move in the object's parent's space) as the start sends a touch's moves (no touch device here).
using System;
using UnityEngine;

namespace TouchScript.Gestures.Simple
{
    /// <summary>
    /// A drag on the object. LocalDeltaPosition is the last move carried to the object's depth in the world
    /// (through the camera) and into its parent's space; with no camera it is the screen delta.
    /// </summary>
    public class SimplePanGesture : Transform2DGestureBase
    {
        private Vector3 localDeltaPosition;

        public event EventHandler<EventArgs> Panned;

        /// <summary>The last move, in the space of the object's parent.</summary>
        public Vector3 LocalDeltaPosition
        {
            get { return localDeltaPosition; }
        }

        internal override void OnChanged()
        {
            localDeltaPosition = LocalDelta();
            Raise(Panned);
            localDeltaPosition = Vector3.zero;
        }

        private Vector3 LocalDelta()
        {
            Vector2 from = PreviousScreenPosition, to = ScreenPosition;
            Camera cam = FindCamera();
            if (cam == null)
                return new Vector3(to.x - from.x, to.y - from.y, 0f);
            float depth = cam.WorldToScreenPoint(transform.position).z;
            Vector3 worldDelta = PointAt(cam, to, depth) - PointAt(cam, from, depth);
            Transform parent = transform.parent;
            if (parent == null)
                return worldDelta;
            return parent.InverseTransformPoint(parent.position + worldDelta);
        }

        /// <summary>The world point at a depth along the camera's forward axis under a screen position.</summary>
        private static Vector3 PointAt(Camera cam, Vector2 screen, float depth)
        {
            Ray ray = cam.ScreenPointToRay(new Vector3(screen.x, screen.y, 0f));
            float along = Vector3.Dot(ray.direction, cam.transform.forward);
            if (Mathf.Abs(along) < 1e-6f)
                return ray.origin;
            return ray.GetPoint(depth / along);
        }
    }
}
