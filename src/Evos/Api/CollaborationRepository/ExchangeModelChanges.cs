using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Evos.Api.CollaborationRepository;

/// <summary>
/// Counts what a publish changes: the products and instances (matched by their "Id") that are new,
/// gone or differ in their own properties (their nested instances are counted on their own). A
/// model that differs only where no id is given counts as one change.
/// </summary>
internal static class ExchangeModelChanges
{
    public static int Count(JsonNode oldModel, JsonNode newModel)
    {
        var before = Flatten(oldModel);
        var after = Flatten(newModel);

        var count = before.Keys.Count(id => !after.ContainsKey(id));
        foreach (var pair in after)
        {
            if (!before.TryGetValue(pair.Key, out var old) || !JsonNode.DeepEquals(old, pair.Value))
            {
                count++;
            }
        }

        return count == 0 && !JsonNode.DeepEquals(oldModel, newModel) ? 1 : count;
    }

    /// <summary>
    /// Every object with an "Id" under "Products" and "Instances", without its nested instances.
    /// </summary>
    private static Dictionary<string, JsonNode> Flatten(JsonNode model)
    {
        var result = new Dictionary<string, JsonNode>(StringComparer.Ordinal);
        if (model is JsonObject root)
        {
            Collect(Child(root, "Products") as JsonArray, result);
        }

        return result;
    }

    private static void Collect(JsonArray items, Dictionary<string, JsonNode> result)
    {
        if (items == null)
        {
            return;
        }

        foreach (var item in items.OfType<JsonObject>())
        {
            var own = new JsonObject();
            foreach (var property in item)
            {
                if (!string.Equals(property.Key, "Instances", StringComparison.OrdinalIgnoreCase))
                {
                    own[property.Key] = property.Value?.DeepClone();
                }
            }

            if (Child(item, "Id") is JsonValue idValue && idValue.TryGetValue(out string id) && !string.IsNullOrEmpty(id))
            {
                result[id] = own;
            }

            Collect(Child(item, "Instances") as JsonArray, result);
        }
    }

    private static JsonNode Child(JsonObject node, string name) =>
        node.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
}
