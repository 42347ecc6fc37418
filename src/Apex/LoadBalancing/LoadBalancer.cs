/*
 * Contracts for load balancing. An ILoadBalancer adds ILoadBalanced items at its default interval
 * or a given one, and can delay the first update or delay it by a given time; it can also remove
 * items. IMarshaller runs an Action on the main thread.
 */
using System;

namespace Apex.LoadBalancing
{
    public interface ILoadBalancer
    {
        float defaultUpdateInterval { get; }
        void Add(ILoadBalanced item);
        void Add(ILoadBalanced item, bool delayFirstUpdate);
        void Add(ILoadBalanced item, float interval);
        void Add(ILoadBalanced item, float interval, bool delayFirstUpdate);
        void Add(ILoadBalanced item, float interval, float delayFirstUpdateBy);
        void Remove(ILoadBalanced item);
    }

    /// <summary>
    /// Describes an object that can be load balanced.
    /// </summary>
    public interface ILoadBalanced
    {
        bool repeat { get; }
        float? ExecuteUpdate(float deltaTime, float nextInterval);
    }

    public interface IMarshaller
    {
        void ExecuteOnMainThread(Action a);
    }
}
