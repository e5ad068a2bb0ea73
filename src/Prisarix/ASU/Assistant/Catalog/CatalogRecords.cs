using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Looking up records of the catalog, by their references or by their names.
/// </summary>
public static class CatalogRecords
{
    /// <summary>
    /// The length of the hints list of an error message.
    /// </summary>
    private const int MaxHints = 20;

    /// <summary>
    /// The record by its reference.
    /// </summary>
    /// <param name="catalog">The catalog the reference comes out of.</param>
    /// <param name="reference">The reference to the record.</param>
    /// <param name="tables">
    /// The tables, one of which the record has to be in.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="catalog"/> or <paramref name="reference"/> is <see langword="null"/>.</exception>
    /// <exception cref="ToolFailure">
    /// Not a reference; the database of the reference is not open; an unknown table name; the table of the record
    /// is none of the <paramref name="tables">given ones</paramref>; the record is not in the database.
    /// </exception>
    public static CatalogRecord Find(ICatalog catalog, string reference, ImmutableArray<CatalogTable> tables)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(catalog);
        Prisarix.Guard.ThrowIf.Argument.IsNull(reference);

        // A text that parses but names no known table is refused as not a reference, with sample
        // records from the first database as hints.
        if (CatalogRef.TryParse(reference) is not { } found || CatalogTable.Named(found.Table) is not { } table)
            throw new ToolFailure("not_found", "'" + reference + "' is no reference of the catalog: take one from find_catalog", Hints(catalog, tables));

        // Database names match ignoring case; the hint list on failure gives the names of every
        // open database.
        ICatalogBase source = catalog.Bases.FirstOrDefault(candidate =>
            string.Equals(candidate.Name, found.Source, StringComparison.OrdinalIgnoreCase))
            ?? throw new ToolFailure("not_found", "No database '" + found.Source + "' is open in evviVel",
                catalog.Bases.Select(candidate => candidate.Name).ToImmutableArray());

        // The table is checked against the allowed ones before the record is looked up; e.g. two
        // module tables allowed give the kind list "module" only once thanks to Distinct.
        if (!tables.Contains(table))
            throw new ToolFailure("invalid_argument",
                $"{reference.Trim()} is a {table.Kind}; this takes a {string.Join(" or ", tables.Select(allowed => allowed.Kind).Distinct())}");

        ICatalogEntry record = source.Find(table, found.Id)
            ?? throw new ToolFailure("not_found", $"No record {found} in the catalog: take one from find_catalog", Hints(catalog, tables));
        return new CatalogRecord(source, table, record);
    }

    /// <summary>
    /// The record by its reference, or by the name it is designated with.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A text that is no reference is first looked up as a name in the given tables of every database in turn, the
    /// first match being taken; failing that, it is read as a reference by <see cref="Find"/>.
    /// </para>
    /// </remarks>
    public static CatalogRecord FindOrDesignated(ICatalog catalog, string text, ImmutableArray<CatalogTable> tables)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(catalog);
        Prisarix.Guard.ThrowIf.Argument.IsNull(text);

        // A text that parses as a reference always goes to Find, even if a record is named like
        // it; a name that matches nothing also ends in Find and so fails as a reference.
        return CatalogRef.TryParse(text) is null
            && Designated(catalog, text.Trim(), tables) is { } designated
            ? designated
            : Find(catalog, text, tables);
    }

    /// <summary>
    /// The record as a tool gives it in its lists, the reference, the name and the naming of it.
    /// </summary>
    public static string Describe(CatalogRecord record)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(record);

        // TrimEnd drops the trailing space left when the naming is empty.
        return $"{record.Ref} {record.Record.DbName} {record.Table.Naming(record.Record)}".TrimEnd();
    }

    /// <summary>
    /// The record of the given tables named like it, in the databases in turn: the first match is the one taken.
    /// </summary>
    private static CatalogRecord? Designated(ICatalog catalog, string designation, ImmutableArray<CatalogTable> tables)
    {
        // Names are compared folded and trimmed on the record side; the search query only narrows
        // candidates, the equality test decides.
        string folded = CatalogText.Fold(designation);
        CatalogQuery query = CatalogQuery.Of(designation, null);

        // Databases are tried in catalog order, then tables in the given order, so the same name
        // in two places always resolves to the first.
        foreach (ICatalogBase @base in catalog.Bases)
            foreach (CatalogTable table in tables)
                if (@base.Search(table, query).FirstOrDefault(found => CatalogText.Fold(found.Record.DbName?.Trim() ?? string.Empty) == folded) is { } entry)
                    return new CatalogRecord(@base, table, entry);
        return null;
    }

    /// <summary>
    /// Sample records of the first database to give as an error message hint, at most <see cref="MaxHints"/>.
    /// </summary>
    private static ImmutableArray<string> Hints(ICatalog catalog, ImmutableArray<CatalogTable> tables)
    {
        // With no open database the hints are empty rather than an error.
        if (catalog.Bases.FirstOrDefault() is not { } project)
            return ImmutableArray<string>.Empty;

        // Tables are searched in the given order, so the first tables can fill all twenty hints
        // and later ones give none.
        return tables
            .SelectMany(table => project.Search(table, CatalogQuery.Any).Select(entry => Describe(new(project, table, entry))))
            .Take(MaxHints)
            .ToImmutableArray();
    }
}
