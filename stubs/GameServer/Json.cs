// Part of the game-server stand-in: reads its JSON data files into plain trees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// Reads a JSON file into Dictionary&lt;string,object&gt; (objects, "_explicitType" kept as a key),
    /// List&lt;object&gt; (arrays), string, bool, null and numbers: int when the text is a whole number
    /// that fits, else long, else double (so write 1.0 for a value the client holds as a double).
    /// Comments (//) are allowed.
    /// </summary>
    public static class Json
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        public static object ReadFile(string path)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), Options))
            {
                return Convert(doc.RootElement);
            }
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> obj = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    if (e.TryGetInt32(out i)) return i;
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
