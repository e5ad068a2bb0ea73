/*
 * Describes the tools offered to an assistant and turns them into the product's toolset and chat
 * labels. Tools holds one entry per tool: its name, kind, title, description, JSON input schema
 * and annotations. Toolset() copies these entries, in order, into ToolDescription values with
 * localized titles and pairs them with Instructions. Labels answers the chat window by looking a
 * tool up by name in the same list. The names here are the ones CommonTools registers its handlers
 * under, so a tool renamed in one place but not the other loses its title and kind.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge.Access;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Localization;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiTools;

/// <summary>
/// The toolset the product offers to an assistant: its instructions and
/// the tools themselves, with what the chat window shows of each of them
/// </summary>
public static class CommonToolDescriptions
{
    /// <summary>The toolset the product offers: what it does and its tools</summary>
    public static ProductToolset Toolset()
    {
        // The builder gets exactly Tools.Length capacity because MoveToImmutable below throws
        // unless the count equals the capacity; one description is added per tool, so the count
        // always matches.
        var builder = ImmutableArray.CreateBuilder<ToolDescription>(Tools.Length);
        foreach (var tool in Tools)
            builder.Add(new ToolDescription(
                tool.Name,
                tool.Title.GetLocalizedString(),
                tool.Description,
                tool.Schema,
                tool.Annotations));
        // Titles are localized each time Toolset runs, not once when Tools is built.
        return new ProductToolset(Instructions, builder.MoveToImmutable());
    }

    /// <summary>Titles and kinds of the tools, as the chat window shows them</summary>
    public static IToolLabels Labels { get; } = new ToolLabels();

    /// <summary>
    /// Linear search with ordinal, case-sensitive equality; it gives null when no tool has the
    /// name, as for a name the assistant made up.
    /// </summary>
    private static Tool? Find(string name) =>
        Tools.FirstOrDefault(tool => tool.Name == name);

    /// <summary>
    /// Sent to the assistant along with the toolset; every tool name it cites must match the Name
    /// of an entry in Tools.
    /// </summary>
    private const string Instructions =
        "The tools read the project open in evviVel, run its checks, and find, create and "
        + "change the records of its databases.\n"
        + "- Start with get_project: it names the project, its documents and the databases "
        + "the other tools read.\n"
        + "- Name a table as list_tables does, and take a record only by a ref from find_catalog; "
        + "never make one up.\n"
        + "- Before create_record read the fields of the table with describe with table; before "
        + "edit_record read the record with describe with ref.\n"
        + "- create_record and edit_record write to the project's database only: the databases "
        + "of makers are read, never changed.\n"
        + "- When a call fails with not_found, call again with the name it lists that matches "
        + "what the user asked; when none does, ask the user.\n"
        + "- Ask before changing a record you did not create in this chat.\n"
        + "- Speak the user's language and write in it what you name.";

    private const string FieldValues =
        "field: a name or title from describe; value: for one of one of its values, "
        + "numbers with a point, for yes/no yes or no.";

    /// <summary>
    /// JSON schema of an object with no properties, given to the two tools that take no arguments:
    /// get_project and run_checks.
    /// </summary>
    private const string NoArgs =
        """{"type":"object","properties":{}}""";

    /// <summary>
    /// Annotations shared by the five read tools. It is declared before Tools because static field
    /// initializers run in textual order; declared after it, Tools would capture null.
    /// </summary>
    private static readonly ToolAnnotations Reads = new(ReadOnlyHint: true, DestructiveHint: null, IdempotentHint: null, OpenWorldHint: false);

    /// <summary>
    /// The order here is the order of the toolset's descriptions. create_record is marked not
    /// idempotent because a second identical call would try to add another record and be refused as
    /// a twin; edit_record leaves that hint unset.
    /// </summary>
    private static readonly ImmutableArray<Tool> Tools = [
        new("get_project", ToolKind.Read, AiToolsLocalizationDictionary.ПрочитатьПроект,
            "Reads the project open in evviVel: its name, folder and product, its documents with their types, "
            + "and the databases the tools read, the project's own first.",
            NoArgs, Reads),
        new("run_checks", ToolKind.Read, AiToolsLocalizationDictionary.ПроверитьПроект,
            "Runs the checks of the whole project, as the checks window of evviVel does: each check that found errors, with their number and the first ten messages.",
            NoArgs, Reads),
        new("list_tables", ToolKind.Read, AiToolsLocalizationDictionary.ПрочитатьТаблицыБазы,
            """
            Lists the tables of the project's database as its window shows them: name, title, section and the number of records. With words, only the tables whose name or title holds them all.
            """,
            """{"type":"object","properties":{"words":{"type":"string","description":"Words of the name or title of a table, such as detector; omit for all"}}}""",
            Reads),
        new("find_catalog", ToolKind.Read, AiToolsLocalizationDictionary.НайтиВБазах,
            """
            Searches a table in every database open in evviVel, the project's first, then the makers', by the words of a record's texts and by its maker. Other tools take a record only by a ref found here.
            """,
            """{"type":"object","properties":{"table":{"type":"string","description":"Name of the table as list_tables gives it"},"text":{"type":"string","description":"Words of designation, naming or description; a Russian word matches in any case; omit for all"},"manufacturer":{"type":"string","description":"Maker as the database names it, often in Russian, or the database file, such as Rubezh.db"},"count":{"type":"integer","default":20,"description":"At most this many records, 1 to 100"}},"required":["table"]}""",
            Reads),
        new("describe", ToolKind.Read, AiToolsLocalizationDictionary.ПрочитатьЗаписьИлиТаблицуБазы,
            """
            Reads a record by ref: its designation, naming, maker and the fields that differ from a new record. With table instead: the fields create_record fills for a new record of the table, with their types, values and defaults.
            """,
            """{"type":"object","properties":{"ref":{"type":"string","description":"Ref from find_catalog, such as project/FireDetector/12; give it or table"},"table":{"type":"string","description":"Name of a table as list_tables gives it; give it or ref"}}}""",
            Reads),
        new("create_record", ToolKind.Add, AiToolsLocalizationDictionary.СоздатьЗаписьВБазе,
            """
            Creates a record in a table of the project's database when find_catalog finds none that fits. Read the fields of the table with describe with table first. Other tools take the record by the ref it returns.
            """,
            """{"type":"object","properties":{"table":{"type":"string","description":"Name of the table as list_tables gives it"},"fields":""" + FieldsSchema("field: a name or title from describe; value: for one of one of its values, numbers with a point, for yes/no yes or no. Every required field is given") + "},\"required\":[\"table\",\"fields\"]}",
            new ToolAnnotations(ReadOnlyHint: null, DestructiveHint: null, OpenWorldHint: false, IdempotentHint: false)),
        new("edit_record", ToolKind.Edit, AiToolsLocalizationDictionary.ИзменитьЗаписьВБазе,
            "Changes fields of a record of the project's database; the fields left out keep their values. Read the record with describe with ref first.",
            """{"type":"object","properties":{"ref":{"type":"string","description":"Ref of a record of the project's database from find_catalog, such as project/FireDetector/12"},"fields":""" + FieldsSchema("Only the fields to change. field: a name or title from describe; value: for one of one of its values, numbers with a point, for yes/no yes or no. An empty value clears a field that is not required") + "},\"required\":[\"ref\",\"fields\"]}",
            new ToolAnnotations(ReadOnlyHint: null, DestructiveHint: null, IdempotentHint: null, OpenWorldHint: false)),
    ];

    /// <summary>
    /// Puts description between quotes with no escaping, so it must hold no quote or backslash for
    /// the JSON to stay valid. FieldsSchema("x") gives
    /// {"type":"array","description":"x","items":{...}}: an array of objects whose field and value
    /// are both required strings. The callers splice this in as the fields property.
    /// </summary>
    private static string FieldsSchema(string description) =>
        """{"type":"array","description":"""
        + $"\"{description}\""
        + ""","items":{"type":"object","properties":{"field":{"type":"string"},"value":{"type":"string"}},"required":["field","value"]}}""";

    /// <summary>
    /// One tool as the product defines it; Kind serves only the chat labels, and the other members
    /// go into the ToolDescription.
    /// </summary>
    private sealed record Tool(
        string Name,
        ToolKind Kind,
        AiToolsLocalizationDictionary Title,
        string Description,
        string Schema,
        ToolAnnotations Annotations);

    /// <summary>
    /// Answers the chat window from the same Tools list, serving both IToolLabels and IToolTitles.
    /// </summary>
    private sealed class ToolLabels : IToolLabels, IToolTitles
    {
        public string Of(string tool)
        {
            tool.ThrowIfNull();
            // An unknown tool falls back to its own name, so a title is returned for any name.
            return Find(tool)?.Title.GetLocalizedString() ?? tool;
        }

        public ToolKind KindOf(string tool)
        {
            tool.ThrowIfNull();
            // Unlike Of, there is no fallback here: an unknown tool throws ArgumentException.
            return Find(tool)?.Kind
                ?? throw new ArgumentException($"The tool '{tool}' has no kind", nameof(tool));
        }
    }
}
