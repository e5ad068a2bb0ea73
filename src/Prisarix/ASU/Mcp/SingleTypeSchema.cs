using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.ASU.Mcp;

internal static class SingleTypeSchema
{
    // The generated schema carries a two-entry type such as `["string", "null"]` for
    // parameters that are not required. Every such type, at any depth, is narrowed to
    // its non-null name, the schema a required parameter gets.
    public static JsonElement Of(JsonElement schema)
    {
        // The element is parsed into a mutable node tree, since a JsonElement cannot be edited in
        // place.
        var node = JsonNode.Parse(schema.GetRawText())!;

        Narrow(node);

        return JsonSerializer.SerializeToElement(node);
    }

    private static void Narrow(JsonNode node)
    {
        switch (node)
        {
            // Only a two-entry type containing "null" is narrowed, e.g. ["integer","null"] becomes
            // "integer"; other arrays are left unchanged.
            case JsonObject { } map when map["type"] is JsonArray { Count: 2 } kinds:
            {
                var names = kinds.Select(type => (string?)type).ToList();

                if (names.Contains("null"))
                {
                    map["type"] = names.First(name => name != "null");
                }

                // The values are copied into a list before recursing, because narrowing writes
                // into the tree being walked.
                foreach (var value in map.Select(pair => pair.Value).ToList())
                {
                    if (value is not null)
                    {
                        Narrow(value);
                    }
                }

                break;
            }
            case JsonObject { } map:
            {
                foreach (var value in map.Select(pair => pair.Value).ToList())
                {
                    if (value is not null)
                    {
                        Narrow(value);
                    }
                }

                break;
            }
            case JsonArray { } values:
            {
                foreach (var value in values)
                {
                    if (value is not null)
                    {
                        Narrow(value);
                    }
                }

                break;
            }
        }
    }
}
