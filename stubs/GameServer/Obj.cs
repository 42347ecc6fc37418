// Part of the game-server stand-in: helpers for the stored object trees.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    /// <summary>
    /// The state is kept as the client sees it: a typed object is a Dictionary&lt;string,object&gt;
    /// whose "_explicitType" is the client's class name and whose other keys are that class's
    /// property names; arrays are List&lt;object&gt;. These helpers read and build such trees.
    /// A missing key reads as 0, "" or null, like an unset property on the client.
    /// </summary>
    public static class Obj
    {
        public const string ClassKey = "_explicitType";

        /// <summary>A new typed object of the client class <paramref name="className"/>.</summary>
        public static Dictionary<string, object> New(string className)
        {
            Dictionary<string, object> obj = new Dictionary<string, object>();
            obj[ClassKey] = className;
            return obj;
        }

        public static string ClassOf(Dictionary<string, object> obj)
        {
            return GetString(obj, ClassKey);
        }

        public static int GetInt(Dictionary<string, object> obj, string key)
        {
            object v;
            if (obj == null || !obj.TryGetValue(key, out v) || v == null) return 0;
            return Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        public static double GetDouble(Dictionary<string, object> obj, string key)
        {
            object v;
            if (obj == null || !obj.TryGetValue(key, out v) || v == null) return 0;
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        public static bool GetBool(Dictionary<string, object> obj, string key)
        {
            object v;
            return obj != null && obj.TryGetValue(key, out v) && v is bool && (bool)v;
        }

        public static string GetString(Dictionary<string, object> obj, string key)
        {
            object v;
            if (obj == null || !obj.TryGetValue(key, out v)) return null;
            return v as string;
        }

        public static Dictionary<string, object> GetObj(Dictionary<string, object> obj, string key)
        {
            object v;
            if (obj == null || !obj.TryGetValue(key, out v)) return null;
            return v as Dictionary<string, object>;
        }

        /// <summary>The array under <paramref name="key"/>; an empty one is stored there when missing.</summary>
        public static List<object> GetList(Dictionary<string, object> obj, string key)
        {
            object v;
            if (obj.TryGetValue(key, out v) && v is List<object>) return (List<object>)v;
            List<object> list = new List<object>();
            obj[key] = list;
            return list;
        }

        /// <summary>The typed objects of an array, skipping anything else.</summary>
        public static IEnumerable<Dictionary<string, object>> Items(Dictionary<string, object> obj, string key)
        {
            foreach (object item in GetList(obj, key))
            {
                Dictionary<string, object> d = item as Dictionary<string, object>;
                if (d != null) yield return d;
            }
        }

        /// <summary>A copy of a tree: objects and arrays are new, values are shared.</summary>
        public static object DeepCopy(object value)
        {
            Dictionary<string, object> obj = value as Dictionary<string, object>;
            if (obj != null)
            {
                Dictionary<string, object> copy = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> pair in obj) copy[pair.Key] = DeepCopy(pair.Value);
                return copy;
            }
            List<object> list = value as List<object>;
            if (list != null)
            {
                List<object> copy = new List<object>(list.Count);
                foreach (object item in list) copy.Add(DeepCopy(item));
                return copy;
            }
            return value;
        }

        /// <summary>A shallow copy of an object's plain values, without its objects and arrays.</summary>
        public static Dictionary<string, object> Scalars(Dictionary<string, object> obj)
        {
            Dictionary<string, object> copy = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> pair in obj)
                if (!(pair.Value is List<object>) && !(pair.Value is Dictionary<string, object>)) copy[pair.Key] = pair.Value;
            return copy;
        }

        /// <summary>Calls <paramref name="visit"/> once on every object of a tree, parents first.</summary>
        public static void Walk(object value, Action<Dictionary<string, object>> visit)
        {
            Walk(value, visit, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        private static void Walk(object value, Action<Dictionary<string, object>> visit, HashSet<object> seen)
        {
            if (value == null || !seen.Add(value)) return;
            Dictionary<string, object> obj = value as Dictionary<string, object>;
            if (obj != null)
            {
                visit(obj);
                foreach (object child in new List<object>(obj.Values)) Walk(child, visit, seen);
                return;
            }
            List<object> list = value as List<object>;
            if (list != null)
            {
                foreach (object item in list) Walk(item, visit, seen);
            }
        }
    }
}
