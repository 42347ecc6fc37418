// Replacement for SimpleJson's JsonObject (SimpleJson.JsonObject): the type a parsed JSON object
// becomes. It is a Dictionary<string,object> (ordinal, case-sensitive keys), so the game's uses -
// Count, Keys and TryGetValue - come straight from the dictionary.
using System.Collections.Generic;

namespace SimpleJson
{
    /// <summary>A parsed JSON object: member name to value (see <see cref="SimpleJson"/> for value types).</summary>
    public class JsonObject : Dictionary<string, object>
    {
    }
}
