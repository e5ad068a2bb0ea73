using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>Trims a parameters schema to what an agent reads.</summary>
/// <remarks>
/// A <c>default</c> that is <c>null</c> or <c>false</c> is dropped at every level, so an agent does not
/// read it as a value it should have set. Everything else of the schema stays as it is.
/// </remarks>
internal static class LeanSchema
{
    private const string Default = "default";

    /// <summary>Returns <paramref name="schema"/> without the empty defaults.</summary>
    /// <param name="schema">Schema of the call's parameters as sent by the product.</param>
    public static JsonElement Of(JsonElement schema)
    {
        var node = JsonNode.Parse(schema.GetRawText())!;
        Lean(node);
        return JsonSerializer.SerializeToElement(node);
    }

    /// <summary>Drops the empty defaults under it.</summary>
    /// <param name="node">Schema fragment: an object, an array of objects, or a value — a value has no children.</param>
    private static void Lean(JsonNode node)
    {
        if (node is JsonObject obj)
        {
            if (obj.TryGetPropertyValue(Default, out var value)
                && (value is null || value.GetValueKind() == JsonValueKind.False))
            {
                // A null or false default states nothing the call needs.
                obj.Remove(Default);
            }

            foreach (var child in obj.Select(static pair => pair.Value).ToList())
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
