// Replacement for TouchScript's ITouchHit: what a touch hit on a gesture's target (the 3D form carries the point).
namespace TouchScript.Hit
{
    /// <summary>A hit of a touch on a gesture's target.</summary>
    public interface ITouchHit
    {
    }
}
