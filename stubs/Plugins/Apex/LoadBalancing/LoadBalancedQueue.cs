// Replacement for Apex Path's load balancer: runs the items added to it (the game's ILoadBalanced objects) each at its interval on the frame loop, through a hidden runner object, as Apex's load balancer component does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Apex.LoadBalancing
{
    /// <summary>
    /// Items that implement the game's Apex.LoadBalancing.ILoadBalanced (a bool repeat and a
    /// float? ExecuteUpdate(float deltaTime, float nextInterval)) are run when their interval has passed:
    /// ExecuteUpdate gets the time since the item last ran and the interval, and returns the next interval
    /// (null keeps the interval). An item whose repeat is false afterwards, or whose object is destroyed,
    /// is dropped.
    /// </summary>
    public sealed class LoadBalancedQueue
    {
        private const string RunnerName = "Apex LoadBalancer";

        private sealed class Entry
        {
            internal object item;
            internal float interval;
            internal float due;
            internal float lastRun;
            internal MethodInfo execute;
            internal MethodInfo repeat;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly float defaultInterval;
        private GameObject runnerObject;

        internal LoadBalancedQueue(float defaultInterval)
        {
            this.defaultInterval = defaultInterval;
        }

        /// <summary>Adds an item to be run every interval seconds (again if it is already in).</summary>
        public void Add(object item, float interval)
        {
            if (item == null)
                return;
            Remove(item);
            Type balanced = FindInterface(item.GetType());
            if (balanced == null)
            {
                Debug.LogError("LoadBalancer: " + item.GetType().Name + " is not an ILoadBalanced");
                return;
            }
            Entry e = new Entry();
            e.item = item;
            e.interval = interval > 0f ? interval : defaultInterval;
            e.due = Time.time;
            e.lastRun = Time.time;
            e.execute = balanced.GetMethod("ExecuteUpdate");
            PropertyInfo repeat = balanced.GetProperty("repeat");
            e.repeat = repeat == null ? null : repeat.GetGetMethod();
            entries.Add(e);
            EnsureRunner();
        }

        public void Remove(object item)
        {
            entries.RemoveAll(e => ReferenceEquals(e.item, item));
        }

        /// <summary>Runs the items whose time has come; the runner calls it each frame.</summary>
        internal void Update()
        {
            float now = Time.time;
            foreach (Entry e in entries.ToArray())
            {
                if (!entries.Contains(e))
                    continue;
                if (IsDestroyed(e.item))
                {
                    entries.Remove(e);
                    continue;
                }
                if (e.due > now)
                    continue;
                object next = FrameLoop.SafeInvoke(e.item, e.execute, new object[] { now - e.lastRun, e.interval });
                e.lastRun = now;
                float interval = next is float ? (float)next : e.interval;
                e.due = now + Mathf.Max(interval, 0f);
                if (e.repeat != null && !(bool)e.repeat.Invoke(e.item, null))
                    entries.Remove(e);
            }
        }

        private static bool IsDestroyed(object item)
        {
            UnityEngine.Object o = item as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        private static Type FindInterface(Type type)
        {
            foreach (Type i in type.GetInterfaces())
                if (i.Name == "ILoadBalanced" && i.GetMethod("ExecuteUpdate") != null)
                    return i;
            return null;
        }

        private void EnsureRunner()
        {
            if (runnerObject != null || FrameLoop.BuildingAsset)
                return;
            runnerObject = new GameObject(RunnerName);
            runnerObject.AddComponent<Runner>().queue = this;
        }

        /// <summary>The hidden object whose Update runs the queue each frame.</summary>
        private sealed class Runner : MonoBehaviour
        {
            internal LoadBalancedQueue queue;

            private void Update()
            {
                if (queue != null)
                    queue.Update();
            }
        }
    }
}
