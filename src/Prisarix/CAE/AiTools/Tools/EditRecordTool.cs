/*
 * Changes fields of a record in the project's database. It finds the record by ref and refuses
 * records of other databases. It merges the given changes onto the stored record and refuses a
 * result that duplicates another project record. It then writes through the catalog and returns
 * the record as re-read after the write.
 */
using System;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Catalog;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiTools.Tools;

/// <summary>Edits a record of the project's database</summary>
public static class EditRecordTool
{
    /// <summary>
    /// Writes only the given fields over the record: the others keep their
    /// values
    /// </summary>
    public static RecordView Run(ProjectContext context, EditRecordArgs args)
    {
        context.ThrowIfNull();
        args.ThrowIfNull();
        var catalog = context.Catalog;
        var record = DatabaseRecord.Find(context, ToolArgs.Filled(args.Ref, "ref"));
        // Identity, not equality, tells the project's database from the makers' ones.
        if (!ReferenceEquals(record.Source, catalog.Project))
            throw new ToolFailure(
                "refused",
                $"{record.Ref} is a record of {record.Source.Title}: the tools change the project's database only, a record of another database is changed in the window of that database");
        var fields = record.Table.Fields(catalog);
        var changes = fields.ReadChanges(
            args.Fields ?? throw new ToolFailure("invalid_argument", "The argument 'fields' is missing"));
        var id = record.Entry.Id;
        var wanted = fields.AfterChanges(record.Entry.Record, changes);
        // The twin search is skipped when the current record already holds the wanted values, and
        // it gets the record's own id along with its table.
        if (!wanted.IsHeldBy(record.Entry.Record) && wanted.TwinIn(record.Source, record.Table, id) is { } twin)
            throw new ToolFailure(
                "refused",
                $"The project's database has {(record with { Entry = twin }).Text} already: give another designation");
        catalog.EditRecord(record.Table, id, changes.WriteTo);
        // Read again after the write so the answer shows what was stored.
        var entry = record.Source.Find(record.Table, id)
            ?? throw new InvalidOperationException($"The project's database lost the record {record.Ref}");
        return new DatabaseRecord(record.Source, record.Table, entry).Describe(catalog);
    }
}
