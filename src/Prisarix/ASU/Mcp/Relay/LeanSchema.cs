using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.ASU.Mcp.Relay;

/// <summary>Cuts the schema of a tool for the AI: it drops the "default" properties that say nothing.</summary>
internal static class LeanSchema
{
    /// <summary>The only property name the cutter touches.</summary>
    private const string Default = "default";

    /// <summary>Takes out the property "default" of every node, when it is null or false.</summary>
    public static JsonElement Of(JsonElement schema)
    {
        // The element is read-only, so it is copied into a mutable node tree.
        var node = JsonNode.Parse(schema.GetRawText())!;
        Lean(node);
        return JsonSerializer.SerializeToElement(node);
    }

    /// <summary>Cuts the node and every node inside it.</summary>
    private static void Lean(JsonNode node)
    {
        if (node is JsonObject obj)
        {
            // A null or false default tells the AI nothing; any other default is kept.
            if (obj.TryGetPropertyValue(Default, out var value) && (value is null || value.GetValueKind() == JsonValueKind.False))
            {
                obj.Remove(Default);
            }
            // Children are copied to a list first: the loop must not walk the object while it is
            // changed.
            foreach (var child in obj.Select(pair => pair.Value).ToList())
            {
                Lean(child!);
            }
        }
        else if (node is JsonArray array)
        {
            foreach (var child in array)
            {
                Lean(child!);
            }
        }
    }
}
