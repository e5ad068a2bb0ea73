/*
 * Resolves a text reference to one record of an open database and describes that record for the
 * tools. Find parses the reference, then looks up the source database by name, then the table by
 * name, then the entry in that source by id. Any miss raises a ToolFailure coded "not_found".
 * Describe assembles a RecordView from the reference, the designation, the naming and manufacturer
 * text taken from the table's own fields, and the fields changed in the record.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Contract;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.AiTools.Catalog;

/// <summary>One record in the drawing's databases, found by its reference.</summary>
public sealed record DatabaseRecord(ICatalogBase Source, DatabaseTable Table, ICatalogEntry Entry)
{
    /// <summary>
    /// Built from the resolved parts on every read, so it carries the open database's own spelling
    /// of its name even when Find matched a reference typed in another case.
    /// </summary>
    public CatalogRef Ref => new(Source.Name, Table.Name, Entry.Id);

    /// <summary>What the record is called: its reference and designation.</summary>
    public string Text => $"{Ref} {DatabaseRecordText.Designation(Entry.Record)}".TrimEnd();

    /// <summary>
    /// Fails unless the reference names a record of an open database.
    /// </summary>
    public static DatabaseRecord Find(ProjectContext context, string reference)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(reference, nameof(reference));

        // A null parse means the text has no reference shape at all, so the call fails before any
        // database is consulted.
        var wanted = CatalogRef.TryParse(reference)
            ?? throw new ToolFailure(
                "not_found",
                $"'{reference.Trim()}' is no reference of a record: take one from find_catalog");

        var bases = context.Catalog.Bases;

        // Names match ignoring case; on a miss, the failure carries the names of every open
        // database so the caller can choose one.
        var source = bases.FirstOrDefault(candidate =>
            string.Equals(candidate.Name, wanted.Source, StringComparison.OrdinalIgnoreCase))
            ?? throw new ToolFailure(
                "not_found",
                $"No database '{wanted.Source}' is open in evviVel",
                [.. bases.Select(candidate => candidate.Name)]);

        // The table is resolved against the project database, not against the chosen source.
        var table = DatabaseTables.Named(context.Database, wanted.Table);

        // A null entry from the source becomes the same "not_found" code, with the parsed
        // reference in the message.
        var entry = source.Find(table, wanted.Id)
            ?? throw new ToolFailure(
                "not_found",
                $"No record {wanted} in the databases: take one from find_catalog");

        return new DatabaseRecord(source, table, entry);
    }

    public RecordView Describe(ICatalog catalog)
    {
        Guard.ThrowIf.Argument.IsNull(catalog, nameof(catalog));

        var record = Entry.Record;
        // The naming and manufacturer fields are looked up afresh for this table on each call.
        var text = DatabaseRecordText.Of(catalog, Table);

        return new RecordView(
            Ref.ToString(),
            DatabaseRecordText.Designation(record),
            text.Naming(record),
            text.Manufacturer(Source, record),
            Table.Fields(catalog).ChangedIn(record));
    }
}
