/*
 * Edits one record of the project's catalog. The record is found by ref among the editable tables
 * and narrowed with OfProject. The given fields are read as changes and applied to the current
 * record to get the new values, which are refused when another record in the project already holds
 * them. Otherwise they are written through catalog.EditRecord, and the record is read back and
 * described.
 */
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Changes the chosen fields of a record of the project's own catalog.
/// </summary>
public static class EditRecordTool
{
    public static DescribeResult Run(AssistantContext context, EditRecordArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var catalog = context.Catalog;

        var record = CatalogRecords.Find(
                catalog, ToolArgs.Filled(args.Ref, "ref"), CatalogTable.Editable)
            .OfProject(catalog);

        var table = record.Table;
        var fields = table.Fields(catalog);

        // A missing fields argument is refused, not taken as no changes.
        var changes = fields.ReadChanges(args.Fields
            ?? throw new ToolFailure("invalid_argument", "The argument 'fields' is missing"));

        var id = record.Ref.Id;
        var values = fields.AfterChanges(record.Record, changes);

        // The twin search runs only when IsHeldBy is false for the record's current values, and
        // TwinIn is given the record's own id.
        if (!values.IsHeldBy(record.Record) &&
            values.TwinIn(catalog.Project, table, id) is { } twin)
        {
            throw new ToolFailure("refused",
                "The project's database has " + CatalogRecords.Describe(
                    new CatalogRecord(catalog.Project, table, twin)) + " already: give another " +
                "designation");
        }

        catalog.EditRecord(table, id, values.WriteTo);

        // The record is read back after the write, so the description shows what was stored; a
        // missing record here throws InvalidOperationException rather than a ToolFailure.
        var edited = catalog.Project.Find(table, id)
            ?? throw new System.InvalidOperationException("The project's database lost the record " + record.Ref);

        return new CatalogRecord(catalog.Project, table, edited).Describe(catalog);
    }
}
