// Replacement for Apex Path's SteeringComponent: the base of the components that steer a unit (a plain base class).
namespace Apex.Steering
{
    /// <summary>A component that tells the unit's SteerableUnitComponent where to go.</summary>
    public abstract class SteeringComponent : ExtendedMonoBehaviour
    {
    }
}
