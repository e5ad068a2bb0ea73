using System;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Catalog;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Common.Guard;
using Prisarix.Data;

namespace Prisarix.CAE.AiTools.Tools;

/// <summary>Adds a record to a table of the project's database</summary>
public static class CreateRecordTool
{
    /// <summary>Adds the record to the table and describes it</summary>
    public static RecordView Run(ProjectContext context, CreateRecordArgs args)
    {
        context.ThrowIfNull();
        args.ThrowIfNull();
        var catalog = context.Catalog;
        // An empty or missing table name fails here, before any field is read.
        var table = DatabaseTables.Named(context.Database, ToolArgs.Filled(args.Table, "table"));
        var fields = table.Fields(catalog);
        // The values are read and checked against the table's fields before anything is written,
        // so a bad field fails the call with nothing added.
        var values = fields.Read(
            args.Fields ?? throw new ToolFailure("invalid_argument", "The argument 'fields' is missing"));
        // Only the project's database is checked for a twin; a record of a
        // maker's database stays offered.
        var project = catalog.Project;
        // A record matching one already in the project's database is refused, and the model is
        // pointed to the existing record.
        if (values.TwinIn(project, table) is { } twin)
            throw new ToolFailure(
                "refused",
                $"The project's database has {new DatabaseRecord(project, table, twin).Text} already: take it, or give another designation");
        // The record is written through the catalog, and then read back from the project's
        // database so the reply shows what was actually stored.
        var identifier = catalog.AddRecord(table, values.WriteTo);
        var entry = project.Find(table, identifier.DbId)
            ?? throw new InvalidOperationException(
                $"The project's database lost the new record {identifier.DbName}");
        return new DatabaseRecord(project, table, entry).Describe(catalog);
    }
}
