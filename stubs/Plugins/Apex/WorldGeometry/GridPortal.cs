// Replacement for Apex Path's GridPortal: a link between grids (a plain component; the game only names the type).
using UnityEngine;

namespace Apex.WorldGeometry
{
    /// <summary>A portal between two grids.</summary>
    public class GridPortal : MonoBehaviour
    {
    }
}
