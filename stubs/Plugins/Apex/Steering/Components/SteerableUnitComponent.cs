// Replacement for Apex Path's SteerableUnitComponent (with the game's onBattleLogicFrame and updateInput79): each battle logic frame it moves the unit straight toward its SteerForPathComponent's destination at the unit's speed for the length of the logic frame, stopping there.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Apex.Steering.Components
{
    /// <summary>
    /// Moves the unit. The speed is the float field or property named moveSpeed of a component on the same
    /// object (the game's SpeedComponent79). Each onBattleLogicFrame moves the unit over the XZ plane (its
    /// height is kept) by speed x logicFrameDeltaTime toward the destination, and turns it to face the move
    /// (SteerToAlignWithVelocity); on reaching the destination it stops there.
    /// </summary>
    public class SteerableUnitComponent : ExtendedMonoBehaviour
    {
        private static readonly Dictionary<Type, MemberInfo> s_speedMembers = new Dictionary<Type, MemberInfo>();

        /// <summary>Seconds of battle time one logic frame lasts; the battle's loop sets it.</summary>
        public static float logicFrameDeltaTime;

        private float speed;

        /// <summary>Reads the unit's speed again (the game calls it after setting a new preferred speed).</summary>
        public void updateInput79()
        {
            speed = ReadSpeed();
        }

        /// <summary>One battle logic frame: moves the unit toward its destination.</summary>
        public void onBattleLogicFrame()
        {
            if (!isActiveAndEnabled)
                return;
            SteerForPathComponent path = GetComponent<SteerForPathComponent>();
            if (path == null || !path.enabled || !path.HasDestination)
                return;
            speed = ReadSpeed();
            float dt = logicFrameDeltaTime;
            Vector3 from = transform.position;
            Vector3 to = path.Destination;
            to.y = from.y;
            Vector3 next = Vector3.MoveTowards(from, to, speed * dt);
            transform.position = next;
            SteerToAlignWithVelocity align = GetComponent<SteerToAlignWithVelocity>();
            if (align != null)
                align.Align(next - from);
            if ((next - to).magnitude < 1e-4f)
                path.Stop();
        }

        private float ReadSpeed()
        {
            foreach (Component c in Live())
            {
                if (c == this)
                    continue;
                MemberInfo m = SpeedMember(c.GetType());
                FieldInfo f = m as FieldInfo;
                if (f != null)
                    return Convert.ToSingle(f.GetValue(c));
                PropertyInfo p = m as PropertyInfo;
                if (p != null)
                    return Convert.ToSingle(p.GetValue(c, null));
            }
            return speed;
        }

        private static MemberInfo SpeedMember(Type type)
        {
            lock (s_speedMembers)
            {
                MemberInfo m;
                if (s_speedMembers.TryGetValue(type, out m))
                    return m;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = type.GetField("moveSpeed", flags);
                if (f != null && IsNumber(f.FieldType))
                    m = f;
                else
                {
                    PropertyInfo p = type.GetProperty("moveSpeed", flags);
                    if (p != null && p.CanRead && p.GetIndexParameters().Length == 0 && IsNumber(p.PropertyType))
                        m = p;
                }
                s_speedMembers[type] = m;
                return m;
            }
        }

        private static bool IsNumber(Type t)
        {
            return t == typeof(float) || t == typeof(double) || t == typeof(int);
        }
    }
}
