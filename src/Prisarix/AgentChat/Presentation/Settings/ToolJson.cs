/*
 * Builds the indented JSON text the tools page shows for one tool. Format writes a single object:
 * the name, the title when it is not empty, the description, the input schema, the annotations,
 * then askBeforeCall when it has a value. WriteSchema embeds the schema as JSON when it parses and
 * as a plain string when it does not. WriteAnnotations writes only the hints that have values.
 */
using System.Text.Json;
using Prisarix.AgentChat.Json;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Presentation.Settings;

/// <summary>
/// The JSON the tools page shows for a tool.
/// </summary>
internal static class ToolJson
{
    /// <summary>
    /// The JSON of a tool's definition, indented; an input schema that is not valid JSON is shown
    /// as the text it is.
    /// </summary>
    /// <param name="tool">The tool.</param>
    public static string Format(ToolDescription tool)
    {
        Guard.ThrowIf.Argument.IsNull(tool);

        return JsonText.WriteIndented(writer =>
        {
            writer.WriteStartObject();
            writer.WriteString("name", tool.Name);

            if (tool.Title.Length > 0)
            {
                writer.WriteString("title", tool.Title);
            }

            writer.WriteString("description", tool.Description);
            WriteSchema(writer, tool.InputSchema);
            WriteAnnotations(writer, tool.Annotations);

            if (tool.AskBeforeCall is bool askBeforeCall)
            {
                writer.WriteBoolean("askBeforeCall", askBeforeCall);
            }

            writer.WriteEndObject();
        });
    }

    private static void WriteSchema(Utf8JsonWriter writer, string schema)
    {
        // The property name is written before parsing, so the parsed value and the fallback string
        // both complete the same property.
        writer.WritePropertyName("inputSchema");

        try
        {
            using var document = JsonDocument.Parse(schema);
            document.RootElement.WriteTo(writer);
        }
        catch (JsonException)
        {
            // Reached only when parsing failed, so nothing from the document has been written yet.
            writer.WriteStringValue(schema);
        }
    }

    private static void WriteAnnotations(Utf8JsonWriter writer, ToolAnnotations annotations)
    {
        // Returning here leaves the annotations property out rather than writing an empty object.
        if (annotations == ToolAnnotations.None)
        {
            return;
        }

        (string Name, bool? Value)[] hints =
        [
            ("readOnlyHint", annotations.ReadOnlyHint),
            ("destructiveHint", annotations.DestructiveHint),
            ("idempotentHint", annotations.IdempotentHint),
            ("openWorldHint", annotations.OpenWorldHint)
        ];

        writer.WriteStartObject("annotations");

        foreach (var (name, value) in hints)
        {
            // Unset hints are skipped, so annotations with only ReadOnlyHint true give
            // {"readOnlyHint": true}.
            if (value is bool flag)
            {
                writer.WriteBoolean(name, flag);
            }
        }

        writer.WriteEndObject();
    }
}
