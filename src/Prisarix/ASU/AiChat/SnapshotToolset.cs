/*
 * Builds the product's toolset from a JSON snapshot embedded in the assembly. Load opens the
 * resource and parses it, then ProductToolset reads the instructions and maps each element of the
 * tools array through Tool. Tool looks up a title by the tool's name and re-serializes the input
 * schema. A missing required property throws instead of producing a partial toolset.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiBridge.Access;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// Набор инструментов из снимка контракта, зашитого в сборку.
/// </summary>
public static class SnapshotToolset
{
    /// <summary>
    /// This must match the manifest resource name exactly, because otherwise
    /// GetManifestResourceStream returns null and Load throws.
    /// </summary>
    private const string Snapshot = "contract-snapshot.json";

    public static ProductToolset Load(IToolTitles titles)
    {
        Guard.ThrowIf.Argument.IsNull(titles);

        // The stream and the document are disposed only after ToImmutableArray has run every Tool
        // call, which is needed because JsonElement values become unusable once their document is
        // disposed.
        using (var stream = typeof(SnapshotToolset).Assembly.GetManifestResourceStream(Snapshot) ??
            throw new InvalidOperationException($"The assembly holds no {Snapshot}"))
        using (var document = JsonDocument.Parse(stream))
        {
            return ProductToolset(document.RootElement, titles);
        }
    }

    private static ProductToolset ProductToolset(JsonElement root, IToolTitles titles) => new(
        instructions: Text(root, "instructions"),
        tools: root.GetProperty("tools").EnumerateArray().Select(tool => Tool(tool, titles))
            .ToImmutableArray());

    private static ToolDescription Tool(JsonElement tool, IToolTitles titles)
    {
        var name = Text(tool, "name");
        var title = titles.Of(name);

        return new ToolDescription(
            name: name,
            title: title,
            description: Text(tool, "description"),
            inputSchema: BridgeJson.Serialize(tool.GetProperty("inputSchema")),
            annotations: Annotations(tool));
    }

    /// <summary>
    /// Подсказки есть не у всех инструментов и есть не все подряд: каждая из четырёх читается
    /// отдельно. Отсутствующая подсказка остаётся пустой.
    /// </summary>
    private static ToolAnnotations Annotations(JsonElement tool) =>
        tool.TryGetProperty("annotations", out var hints) is false
            ? ToolAnnotations.None
            : new(Hint(hints, "readOnlyHint"), Hint(hints, "destructiveHint"),
                Hint(hints, "idempotentHint"), Hint(hints, "openWorldHint"));

    /// <summary>
    /// A hint that is present must be a JSON boolean, since GetBoolean throws on any other kind,
    /// for example the string "true".
    /// </summary>
    private static bool? Hint(JsonElement annotations, string name) =>
        annotations.TryGetProperty(name, out var hint) ? hint.GetBoolean() : null;

    /// <summary>
    /// GetProperty throws when the key is absent, and a present JSON null gives null here, which
    /// becomes a JsonException.
    /// </summary>
    private static string Text(JsonElement owner, string name) =>
        owner.GetProperty(name).GetString() ??
        throw new JsonException($"The snapshot gives no {name}");
}
