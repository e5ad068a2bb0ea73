/*
 * Builds the chat's toolset from a JSON snapshot embedded as a manifest resource. The result holds
 * the root's instructions text and one tool description for each entry of the tools array. Each
 * tool keeps its name, a title looked up from the given titles, its description, its input schema
 * re-serialized to JSON text, and optional hint annotations. A missing required property or a
 * wrong JSON type throws instead of yielding a default.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge.Access;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

namespace Prisarix.CAE.AiChat;

/// Список инструментов чата, прочитанный из снимка, что лежит ресурсом в сборке
public static class SnapshotToolset
{
    /// <summary>
    /// GetManifestResourceStream needs the full logical resource name, so the resource must be
    /// embedded under exactly this name.
    /// </summary>
    private const string Snapshot = "contract-snapshot.json";

    /// <summary>
    /// Читает снимок, что лежит ресурсом в указанной сборке
    /// </summary>
    public static ProductToolset Load(Assembly assembly, IToolTitles titles)
    {
        Guard.ThrowIf.Argument.IsNull(assembly);
        Guard.ThrowIf.Argument.IsNull(titles);

        using Stream stream = assembly.GetManifestResourceStream(Snapshot)
            ?? throw new InvalidOperationException($"The assembly {assembly.GetName().Name} holds no {Snapshot}");
        using JsonDocument document = JsonDocument.Parse(stream);
        JsonElement root = document.RootElement;

        // ToImmutableArray materializes the tools while the JsonDocument is still undisposed. A
        // missing "tools" property or a non-array value throws.
        return new ProductToolset(Text(root, "instructions"), root.GetProperty("tools").EnumerateArray()
            .Select(tool => Tool(tool, titles)).ToImmutableArray());
    }

    /// <summary>Описание инструмента; название подписывается заголовком из указанных заголовков</summary>
    private static ToolDescription Tool(JsonElement tool, IToolTitles titles)
    {
        string name = Text(tool, "name");

        return new ToolDescription(name, titles.Of(name), Text(tool, "description"),
            BridgeJson.Serialize(tool.GetProperty("inputSchema")), Annotations(tool));
    }

    /// <summary>
    /// A tool without annotations gets ToolAnnotations.None. Within present annotations, each
    /// absent hint becomes null rather than false.
    /// </summary>
    private static ToolAnnotations Annotations(JsonElement tool) =>
        !tool.TryGetProperty("annotations", out JsonElement annotations) ? ToolAnnotations.None : new ToolAnnotations(
            Hint(annotations, "readOnlyHint"), Hint(annotations, "destructiveHint"), Hint(annotations, "idempotentHint"), Hint(annotations, "openWorldHint"));

    /// <summary>
    /// GetBoolean throws if a hint is present but is not true or false.
    /// </summary>
    private static bool? Hint(JsonElement annotations, string name) =>
        annotations.TryGetProperty(name, out JsonElement value) ? value.GetBoolean() : null;

    /// <summary>
    /// A JSON null yields a JsonException naming the property; a non-string value throws from
    /// GetString.
    /// </summary>
    private static string Text(JsonElement owner, string name) =>
        owner.GetProperty(name).GetString() ?? throw new JsonException($"The snapshot gives no {name}");
}
