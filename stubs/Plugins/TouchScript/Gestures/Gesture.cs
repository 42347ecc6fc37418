// Replacement for TouchScript's Gesture: the base of the gestures. There is no touch device here: a gesture is sent its touch (a screen position) by the start, which sets ScreenPosition and PreviousScreenPosition; GetTargetHitResult casts a ray from the camera through that position.
using System;
using TouchScript.Hit;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// A gesture on the object it is attached to. Only an enabled gesture on an active object
    /// takes a touch; the events of the subclasses are raised when the touch is sent.
    /// </summary>
    public abstract class Gesture : MonoBehaviour
    {
        private Vector2 screenPosition;
        private Vector2 previousScreenPosition;
        private bool touched;

        /// <summary>The screen position (pixels) of the touch.</summary>
        public Vector2 ScreenPosition
        {
            get { return touched ? screenPosition : ScreenCenter; }
        }

        /// <summary>The screen position of the touch before its last move.</summary>
        public Vector2 PreviousScreenPosition
        {
            get { return touched ? previousScreenPosition : ScreenCenter; }
        }

        /// <summary>ScreenPosition divided by the screen size: 0 to 1 across the screen.</summary>
        public Vector2 NormalizedScreenPosition
        {
            get { return Normalize(ScreenPosition); }
        }

        /// <summary>PreviousScreenPosition divided by the screen size.</summary>
        public Vector2 PreviousNormalizedScreenPosition
        {
            get { return Normalize(PreviousScreenPosition); }
        }

        /// <summary>
        /// The hit of the touch on this gesture's target: the world point under ScreenPosition. The ray
        /// goes from Camera.main (or the first camera) through the position; it is tested against the
        /// target's own colliders first, then against every collider, and last against the y = 0 plane.
        /// With no camera the point is the target's position.
        /// </summary>
        public bool GetTargetHitResult(out ITouchHit hit)
        {
            hit = new TouchHit3D(TouchedPoint ?? WorldPointUnder(ScreenPosition));
            return true;
        }

        /// <summary>The world point the start says its touch hit (a tap on the ground at a given place); null: the ray decides.</summary>
        internal static Vector3? TouchedPoint;

        // ---- the touch, as the start sends it ----

        /// <summary>A touch comes down at a screen position; false when the gesture is disabled or its object inactive.</summary>
        internal bool TouchDown(Vector2 position)
        {
            if (!isActiveAndEnabled)
                return false;
            previousScreenPosition = position;
            screenPosition = position;
            touched = true;
            return true;
        }

        /// <summary>The touch moves to a screen position.</summary>
        internal void TouchMove(Vector2 position)
        {
            previousScreenPosition = ScreenPosition;
            screenPosition = position;
            touched = true;
        }

        /// <summary>
        /// A plain tap on an object, as a touch device gives it: the object's PressGesture, ReleaseGesture
        /// and TapGesture (those it has) are sent the touch in that order. True when any event was raised.
        /// </summary>
        internal static bool SendTouch(GameObject target, Vector2 position)
        {
            if (target == null)
                return false;
            bool any = false;
            PressGesture press = target.GetComponent<PressGesture>();
            if (press != null)
                any |= press.Send(position);
            ReleaseGesture release = target.GetComponent<ReleaseGesture>();
            if (release != null)
                any |= release.Send(position);
            TapGesture tap = target.GetComponent<TapGesture>();
            if (tap != null)
                any |= tap.Send(position);
            return any;
        }

        /// <summary>Raises an event of this gesture; a handler's exception is logged, as the engine does.</summary>
        protected void Raise(EventHandler<EventArgs> handler)
        {
            if (handler == null)
                return;
            try
            {
                handler(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                FrameLoop.LogException(e);
            }
        }

        // ---- helpers ----

        private static Vector2 ScreenCenter
        {
            get { return new Vector2(Screen.width / 2f, Screen.height / 2f); }
        }

        private static Vector2 Normalize(Vector2 position)
        {
            return new Vector2(position.x / Screen.width, position.y / Screen.height);
        }

        /// <summary>Camera.main, or else the first enabled camera on an active object.</summary>
        internal static Camera FindCamera()
        {
            Camera main = Camera.main;
            if (main != null)
                return main;
            foreach (GameObject go in FrameLoop.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                Camera c = go.GetComponent<Camera>();
                if (c != null && c.enabled)
                    return c;
            }
            return null;
        }

        private Vector3 WorldPointUnder(Vector2 position)
        {
            Camera cam = FindCamera();
            if (cam == null)
                return transform.position;
            Ray ray = cam.ScreenPointToRay(new Vector3(position.x, position.y, 0f));
            bool found = false;
            RaycastHit best = new RaycastHit();
            float bestDistance = float.MaxValue;
            foreach (Collider c in GetComponentsInChildren<Collider>())
            {
                RaycastHit h;
                if (c.enabled && c.Raycast(ray, out h, float.PositiveInfinity))
                {
                    float d = (h.point - ray.origin).magnitude;
                    if (d < bestDistance)
                    {
                        best = h;
                        bestDistance = d;
                        found = true;
                    }
                }
            }
            if (found)
                return best.point;
            if (Physics.Raycast(ray, out best, float.PositiveInfinity))
                return best.point;
            if (Mathf.Abs(ray.direction.y) > 1e-6f)
            {
                float t = -ray.origin.y / ray.direction.y;
                if (t >= 0f)
                    return ray.GetPoint(t);
            }
            return transform.position;
        }

        /// <summary>The hit GetTargetHitResult gives.</summary>
        private sealed class TouchHit3D : ITouchHit3D
        {
            private readonly Vector3 point;

            internal TouchHit3D(Vector3 point)
            {
                this.point = point;
            }

            public Vector3 Point
            {
                get { return point; }
            }
        }
    }
}
