/*
 * Exposes five MCP tools over the databases open in evviVel. Each method checks its required
 * arguments, packs them into the contract's argument record and hands the tool's wire name and
 * that record to BridgeForwarder.CallAsync, returning its task without awaiting it. The forwarder
 * serializes the record into the bridge request and turns every answer, timeout or broken pipe
 * into the text of a CallToolResult, so none of these methods catches anything. The Description
 * texts are what an agent reads, and they set the order the tools expect: list_tables names a
 * table, find_catalog yields refs, and describe reads fields before create_record or edit_record
 * write.
 */
using System.ComponentModel;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.CAE.Mcp.Relay;

namespace Prisarix.CAE.Mcp;

/// <summary>Создание и подбор каталожных записей по базам evviVel.</summary>
[McpServerToolType]
public static class CatalogTools
{
    /// <summary>
    /// Shared description of every table parameter. describe appends its own either-or clause to
    /// it, so wording added here shows in all three tools that use it.
    /// </summary>
    private const string Table = "Name of the table as list_tables gives it";

    /// <summary>
    /// Start of the fields description of create_record, which appends the required-fields rule.
    /// edit_record writes the same wording out in full, so a change here does not reach it.
    /// </summary>
    private const string FieldValues = "field: a name or title from describe; value: for one of one of "
        + "its values, numbers with a point, for yes/no yes or no.";

    /// <summary>Список таблиц базы проекта.</summary>
    [McpServerTool(Name = "list_tables", ReadOnly = true, OpenWorld = false),
     Description("Lists the tables of the project's database as its window shows them: name, title, "
        + "section and the number of records. With words, only the tables whose name or title holds them all.")]
    public static Task<CallToolResult> ListTables(
        BridgeForwarder forwarder,
        [Description("Words of the name or title of a table, such as detector; omit for all")] string? words = null,
        CancellationToken cancellationToken = default)
    {
        // The wire name passed on is a separate string from the attribute's Name. Renaming one
        // alone makes the tool name the agent calls differ from the one sent to evviVel.
        Guard.ThrowIf.Argument.IsNull(forwarder);

        // The words go to evviVel as given; a null lists every table.
        return forwarder.CallAsync("list_tables", new Prisarix.CAE.AiTools.Contract.ListTablesArgs(words),
            cancellationToken);
    }

    /// <summary>Поиск в существующих записях.</summary>
    [McpServerTool(Name = "find_catalog", ReadOnly = true, OpenWorld = false),
     Description("Searches a table in every database open in evviVel, the project's first, then the "
        + "makers', by the words of a record's texts and by its maker. Other tools take a record only "
        + "by a ref found here.")]
    public static Task<CallToolResult> FindCatalog(
        BridgeForwarder forwarder,
        [Description(Table)] string table,
        [Description("Words of designation, naming or description; a Russian word matches in any case; "
            + "omit for all")]
        string? text = null,
        [Description("Maker as the database names it, often in Russian, or the database file, such as Rubezh.db")]
        string? manufacturer = null,
        [Description("At most this many records, 1 to 100")] int count = 20,
        CancellationToken cancellationToken = default)
    {
        // Only the table is required here. text and manufacturer may stay null and go into
        // FindCatalogArgs as they are.
        Guard.ThrowIf.Argument.IsNull(forwarder);
        Guard.ThrowIf.Argument.IsNull(table);

        // The count is passed on unchecked: the range 1 to 100 in the description is for the
        // agent, and evviVel applies it.
        return forwarder.CallAsync("find_catalog", new Prisarix.CAE.AiTools.Contract.FindCatalogArgs(table, text,
            manufacturer, count), cancellationToken);
    }

    /// <summary>Свойства записи или полей нового экземпляра таблицы.</summary>
    [McpServerTool(Name = "describe", ReadOnly = true, OpenWorld = false),
     Description("Reads a record by ref: its designation, naming, maker and the fields that differ from a "
        + "new record. With table instead: the fields create_record fills for a new record of the table, "
        + "with their types, values and defaults.")]
    public static Task<CallToolResult> Describe(
        BridgeForwarder forwarder,
        [Description("Ref from find_catalog, such as project/FireDetector/12; give it or table")] string? @ref = null,
        [Description(Table + "; give it or ref")] string? table = null,
        CancellationToken cancellationToken = default)
    {
        // Ref and table are both optional here, so neither is checked; which one to use is decided
        // in evviVel.
        Guard.ThrowIf.Argument.IsNull(forwarder);

        // When the agent gives neither ref nor table, the call still leaves. The reply, or an
        // error text, comes back through the forwarder like any other answer.
        return forwarder.CallAsync("describe", new Prisarix.CAE.AiTools.Contract.DescribeArgs(@ref, table),
            cancellationToken);
    }

    /// <summary>Создание записи каталога.</summary>
    [McpServerTool(Name = "create_record", Destructive = false, OpenWorld = false),
     Description("Creates a record in a table of the project's database when find_catalog finds none that "
        + "fits. Read the fields of the table with describe with table first. Other tools take the record "
        + "by the ref it returns.")]
    public static Task<CallToolResult> CreateRecord(
        BridgeForwarder forwarder,
        [Description(Table)] string table,
        [Description(FieldValues + " Every required field is given")]
        Prisarix.CAE.AiBridge.Contract.CreateRecordField[] fields,
        CancellationToken cancellationToken = default)
    {
        // The fields array is required but may be empty, and an empty one is passed on. Nothing
        // here checks which fields the table requires.
        Guard.ThrowIf.Argument.IsNull(forwarder);
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(fields);

        // The spread builds a new collection of the type CreateRecordArgs takes from the agent's
        // array, so the record does not share the array it was given.
        return forwarder.CallAsync("create_record", new Prisarix.CAE.AiTools.Contract.CreateRecordArgs(table,
            [.. fields]), cancellationToken);
    }

    /// <summary>Запись полей записи каталога.</summary>
    [McpServerTool(Name = "edit_record", OpenWorld = false),
     Description("Changes fields of a record of the project's database; the fields left out keep their "
        + "values. Read the record with describe with ref first.")]
    public static Task<CallToolResult> EditRecord(
        BridgeForwarder forwarder,
        [Description("Ref of a record of the project's database from find_catalog, such as project/FireDetector/12")]
        string @ref,
        [Description("Only the fields to change. field: a name or title from describe; value: for one of "
            + "one of its values, numbers with a point, for yes/no yes or no. An empty value clears a "
            + "field that is not required")]
        Prisarix.CAE.AiBridge.Contract.CreateRecordField[] fields,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder);
        // An empty ref is not refused here; evviVel answers it as a record not found.
        Guard.ThrowIf.Argument.IsNull(@ref);
        // As in create_record, an empty fields array passes this check and reaches evviVel.
        Guard.ThrowIf.Argument.IsNull(fields);

        // Only the listed fields travel; the others keep their values in evviVel.
        return forwarder.CallAsync("edit_record", new Prisarix.CAE.AiTools.Contract.EditRecordArgs(@ref, [.. fields]),
            cancellationToken);
    }
}
