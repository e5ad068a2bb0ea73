using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.CAE.Mcp.Relay;

/// <summary>
/// The schemas the SDK derives for enums and nullable properties list several JSON types
/// (<c>string, null</c>). A client that rewrites those schemas — Codex drops every property
/// when one type carries two — has nothing left to send, and the agent goes looking for a
/// tool that does not exist. Collapse the lists to their one meaningful type.
/// </summary>
internal static class SingleTypeSchema {
    public static JsonElement Of(JsonElement schema) {
        // The element is read-only, so it is copied into a mutable node tree and serialized back
        // afterwards.
        JsonNode node = JsonNode.Parse(schema.GetRawText());
        Narrow(node);
        return JsonSerializer.SerializeToElement(node);
    }

    private static void Narrow(JsonNode node) {
        if (node is JsonObject obj) {
            // Only a pair holding "null" is narrowed: ["string","null"] becomes "string", while
            // ["string","integer"] or a three-type list stays as it is.
            if (obj["type"] is JsonArray types && types.Count == 2) {
                List<string> names = types.Select(type => (string)type).ToList();
                if (names.Contains("null"))
                    obj["type"] = names.First(name => name != "null");
            }

            // The children are copied to a list first, because narrowing writes into nested
            // objects while the parent is being walked.
            foreach (JsonNode child in obj.Select(pair => pair.Value).ToList()) {
                Narrow(child);
            }
        } else if (node is JsonArray array) {
            foreach (JsonNode child in array) {
                Narrow(child);
            }
        }
    }
}
