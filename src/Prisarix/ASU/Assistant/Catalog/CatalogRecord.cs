using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ASU.Bridge.Contract.Tools;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// A record of a catalog database as a tool speaks of it: the database, the table and the record itself.
/// </summary>
public sealed class CatalogRecord
{
    private readonly ICatalogEntry _entry;

    /// <param name="source">The database holding the record.</param>
    /// <param name="table">The table of the record.</param>
    /// <param name="entry">The record.</param>
    /// <exception cref="System.ArgumentNullException">Any of the parameters is <see langword="null"/>.</exception>
    public CatalogRecord(ICatalogBase source, CatalogTable table, ICatalogEntry entry)
    {
        // All three are checked before any is stored, so a half-built record never exists.
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(table);
        Guard.ThrowIf.Argument.IsNull(entry);

        Source = source;
        Table = table;
        _entry = entry;
    }

    /// <summary>
    /// The database holding the record.
    /// </summary>
    private ICatalogBase Source
    {
        get;
    }
    /// <summary>
    /// The table of the record.
    /// </summary>
    public CatalogTable Table
    {
        get;
    }

    /// <summary>
    /// The <see cref="CatalogRef">reference</see> to the record.
    /// </summary>
    public CatalogRef Ref => new(Source.Name, Table.Name, _entry.Id);

    /// <summary>
    /// The record itself.
    /// </summary>
    public IDbObject Record => _entry.Record;

    /// <summary>
    /// The manufacturer of the record; lacking one, the title of its database unless that is the project's.
    /// </summary>
    public string? Manufacturer => Table.Manufacturer(Record)
        ?? (Source.Name == "project" ? null : Source.Title);

    /// <summary>
    /// The record, if it lies in the project's database.
    /// </summary>
    /// <exception cref="ToolFailure"><c>refused</c>: the record lies in another database than the project's.</exception>
    public CatalogRecord OfProject(ICatalog catalog)
    {
        Guard.ThrowIf.Argument.IsNull(catalog);

        // Compares identity with the catalog's project, not names, so a second database opened
        // under the same name is still refused.
        if (!ReferenceEquals(Source, catalog.Project))
            throw new ToolFailure("refused",
                $"{Ref} is a record of {Source.Title}: the tools change the project's database only, " +
                "a record of another database is changed in the window of that database");
        return this;
    }

    /// <summary>
    /// The record as <c>describe_record</c> speaks of it, with its fields.
    /// </summary>
    public DescribeResult Describe(ICatalog catalog)
    {
        Guard.ThrowIf.Argument.IsNull(catalog);

        // Fields replaces whatever the table's Describe put there, and lists only the fields
        // changed in the record.
        return Table.Describe(Ref, Record, Manufacturer) with { Fields = Table.FieldsOf(catalog, Record) };
    }

    /// <summary>
    /// Puts the record into the project.
    /// </summary>
    /// <typeparam name="T">The type of record expected back.</typeparam>
    /// <exception cref="ToolFailure"><c>refused</c>: the project's database gave back no <typeparamref name="T"/>.</exception>
    public T Bring<T>() where T : class, IDbObject =>
        _entry.BringToProject() as T
        ?? throw new ToolFailure("refused", $"The project's database did not take {Ref}");
}
