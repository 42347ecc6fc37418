// Replacement for SimpleJson's static SimpleJson class (SimpleJson.SimpleJson): only
// TryDeserializeObject, which the game calls. Parsing is handed to System.Text.Json (JsonDocument);
// the result follows SimpleJson's conventions: objects become JsonObject, arrays List<object>,
// integral numbers long (double when the literal has a fraction or exponent, or does not fit a
// long), strings string, true/false bool, null null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>JSON text to plain .NET values.</summary>
    public static class SimpleJson
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = false,
            CommentHandling = JsonCommentHandling.Disallow,
            MaxDepth = 512,
        };

        /// <summary>
        /// Parses <paramref name="json"/> (any JSON value at the top level). Returns false, with a
        /// null result, when the text is not valid JSON (including empty text). As in SimpleJson, a
        /// null string is not an error: the result is null and the return value true.
        /// </summary>
        public static bool TryDeserializeObject(string json, out object result)
        {
            result = null;
            if (json == null) return true;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json, Options))
                {
                    result = Convert(doc.RootElement);
                }
                return true;
            }
            catch (JsonException)
            {
                result = null;
                return false;
            }
        }

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj[property.Name] = Convert(property.Value); // a repeated name: the last wins
                    return obj;
                case JsonValueKind.Array:
                    List<object> list = new List<object>(element.GetArrayLength());
                    foreach (JsonElement item in element.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return ConvertNumber(element.GetRawText());
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static object ConvertNumber(string literal)
        {
            if (literal.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
            {
                long integral;
                if (long.TryParse(literal, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integral))
                    return integral;
            }
            return double.Parse(literal, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
