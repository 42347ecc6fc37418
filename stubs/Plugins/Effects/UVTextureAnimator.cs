// Replacement for the UVTextureAnimator effect script: a plain stand-in (it is a renderer's effect; nothing is drawn here) that keeps the material it animates and its offset.
using UnityEngine;

/// <summary>A texture-sheet animation: a plain stand-in that keeps the material and offset it is given.</summary>
public class UVTextureAnimator : MonoBehaviour
{
    private Material instanceMaterial;
    private Vector2 offset;

    /// <summary>The animation plays on this material, starting from this texture offset.</summary>
    public void SetInstanceMaterial(Material material, Vector2 offsetMaterial)
    {
        instanceMaterial = material;
        offset = offsetMaterial;
    }

    internal Material InstanceMaterial
    {
        get { return instanceMaterial; }
    }

    internal Vector2 Offset
    {
        get { return offset; }
    }
}
