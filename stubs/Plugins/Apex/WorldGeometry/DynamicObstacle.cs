// Replacement for Apex Path's DynamicObstacle (with the game's updateCell79): marks the grid cells its object's collider covers, so those cells are blocked for units without its exception attributes.
using System.Collections.Generic;
using Apex.Common;
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>
    /// An obstacle that moves with its object. updateCell79 (and, in OnMovement mode, a move) marks the cells
    /// under the object's enabled collider: a sphere collider covers the cells whose centres are within its
    /// radius, a box collider those within its box; an object without a collider covers the cell it is on.
    /// A disabled collider, a disabled obstacle or a destroyed one covers nothing.
    /// </summary>
    public class DynamicObstacle : ExtendedMonoBehaviour
    {
        /// <summary>When the covered cells are brought up to date.</summary>
        public enum UpdateMode
        {
            /// <summary>Whenever the object has moved (checked each frame), and on updateCell79.</summary>
            OnMovement,
            /// <summary>Only when updateCell79 is called.</summary>
            OnRequest
        }

        /// <summary>Units having any of these attributes are not blocked by this obstacle.</summary>
        public AttributeMask exceptionsMask;
        public UpdateMode updateMode = UpdateMode.OnMovement;
        /// <summary>How far ahead along its velocity the obstacle reaches (kept; the obstacle covers where it is).</summary>
        public float velocityPredictionFactor = 1f;
        /// <summary>Whether a change of the obstacle makes units plan their paths again (kept; paths are straight here).</summary>
        public bool causesReplanning = true;

        private readonly List<Cell> covered = new List<Cell>();
        private Vector3 markedAt;

        /// <summary>Marks the cells the object's collider covers now, freeing those it covered before.</summary>
        public void updateCell79()
        {
            Release();
            if (!isActiveAndEnabled)
                return;
            Vector3 center;
            float halfX, halfZ;
            bool round;
            if (!Footprint(out center, out halfX, out halfZ, out round))
                return;
            CellMatrix grid = GridManager.instance.GetGrid(center) as CellMatrix;
            if (grid == null)
                return;
            foreach (Cell c in grid.CellsCovering(center, halfX, halfZ, round))
            {
                c.Obstacles.Add(this);
                covered.Add(c);
            }
            markedAt = transform.position;
        }

        protected override void OnStartAndEnable()
        {
            if (updateMode != UpdateMode.OnRequest)
                updateCell79();
        }

        private void Update()
        {
            if (updateMode != UpdateMode.OnRequest && transform.position != markedAt)
                updateCell79();
        }

        private void OnDisable()
        {
            Release();
        }

        private void OnDestroy()
        {
            Release();
        }

        private void Release()
        {
            foreach (Cell c in covered)
                c.Obstacles.Remove(this);
            covered.Clear();
        }

        private bool Footprint(out Vector3 center, out float halfX, out float halfZ, out bool round)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            center = t.position;
            halfX = halfZ = 0f;
            round = false;
            Collider collider = GetComponent<Collider>();
            if (collider == null)
                return true;
            if (!collider.enabled)
                return false;
            SphereCollider sphere = collider as SphereCollider;
            if (sphere != null)
            {
                center = t.TransformPoint(sphere.center);
                halfX = halfZ = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
                round = true;
                return true;
            }
            BoxCollider box = collider as BoxCollider;
            if (box != null)
            {
                center = t.TransformPoint(box.center);
                halfX = Mathf.Abs(box.size.x * scale.x) / 2f;
                halfZ = Mathf.Abs(box.size.z * scale.z) / 2f;
            }
            return true;
        }
    }
}
