/*
 * Contract for any type that exposes a Unity GameObject through a read-only property.
 */
namespace Apex
{
    using UnityEngine;

    public interface IGameObjectComponent
    {
        GameObject gameObject { get; }
    }
}
