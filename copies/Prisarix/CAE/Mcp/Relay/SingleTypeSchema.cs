using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Gives each property of a parameter one type, the way every client reads a tool call.</summary>
internal static class SingleTypeSchema
{
        /// <summary>The schema with each union type replaced by the one the call itself would pass.</summary>
        public static JsonElement Of(JsonElement schema)
        {
                // The element is parsed into a mutable node tree, since a JsonElement cannot be
                // changed in place.
                var node = JsonNode.Parse(schema.GetRawText());
                Narrow(node);
                return JsonSerializer.SerializeToElement(node);
        }

        // A property that may be null is written as two types, one of them "null".
        private static void Narrow(JsonNode? node)
        {
                switch (node)
                {
                        case JsonObject properties:
                        {
                                // Only a union of exactly two types is narrowed; ["string","null"]
                                // becomes "string", while three or more types stay as they are.
                                if (properties["type"] is JsonArray { Count: 2 } union)
                                {
                                        var names = union.Select(type => (string?)type).ToList();
                                        // Two types without "null" are left untouched.
                                        if (names.Contains("null"))
                                                properties["type"] = names.First(name => name != "null");
                                }
                                // The values are copied to a list first, since narrowing a child
                                // changes the object being walked.
                                foreach (var property in properties.Select(pair => pair.Value).ToList())
                                        Narrow(property);
                                break;
                        }
                        case JsonArray array:
                                foreach (var item in array)
                                        Narrow(item);
                                break;
                }
        }
}
