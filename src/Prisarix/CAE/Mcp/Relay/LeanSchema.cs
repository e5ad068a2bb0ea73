using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// Reduces one tool's input schema of the <c>default</c> keywords whose value
/// is null or false, at every depth of the schema.
/// </summary>
internal static class LeanSchema {
    /// <summary>
    /// The keyword removed.
    /// </summary>
    private const string Default = "default";

    /// <summary>
    /// The schema leaner than it came, serialised anew.
    /// </summary>
    /// <param name="schema">A tool's input schema, as the SDK serialises it.</param>
    /// <returns>The schema without the useless keywords.</returns>
    public static JsonElement Of(JsonElement schema) {
        // The element is read only, so the schema is parsed into a mutable node tree.
        JsonNode node = JsonNode.Parse(schema.GetRawText())!;
        Lean(node);
        return JsonSerializer.SerializeToElement(node);
    }

    /// <remarks><paramref name="node"/> is mutated in place -- keywords are removed.</remarks>
    private static void Lean(JsonNode? node) {
        switch (node) {
            // An empty object has nothing to remove or walk into.
            case JsonObject {Count: > 0} schema:
                if (schema.TryGetPropertyValue(Default, out JsonNode? value) &&
                    (value is null || value.GetValueKind() == JsonValueKind.False)) {
                    schema.Remove(Default);
                }
                // The children are copied first, as the object is changed while walking it.
                foreach (JsonNode? child in schema.Select(pair => pair.Value).ToList()) {
                    Lean(child);
                }
                break;
            case JsonArray items:
                foreach (JsonNode? item in items) {
                    Lean(item);
                }
                break;
        }
    }
}
