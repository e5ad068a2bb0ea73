using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// A catalog table whose rows are records of one kind; every query checks the record is of that kind and reads it as such.
/// </summary>
/// <typeparam name="TRecord">The record kind.</typeparam>
public abstract class CatalogTable<TRecord> : CatalogTable
    where TRecord : class, IDbObject
    {
    /// <summary>
    /// The title of the record.
    /// </summary>
    protected abstract string NamingOf(TRecord record);

    /// <summary>
    /// The record's maker, if it has one.
    /// </summary>
    protected abstract string? ManufacturerOf(TRecord record);

    /// <summary>
    /// The class the record is filed under, if any.
    /// </summary>
    protected abstract string? SubtypeOf(TRecord record);

    /// <summary>
    /// The kinds of connection the record offers.
    /// </summary>
    protected abstract ImmutableArray<PortKind> PortKindsOf(TRecord record);

    /// <summary>
    /// A short line on the record.
    /// </summary>
    protected abstract string? SummaryOf(TRecord record);

    /// <summary>
    /// The full description of the record.
    /// </summary>
    protected abstract DescribeResult DescribeOf(CatalogRef reference, TRecord record, string? manufacturer);

    /// <summary>
    /// Ties the table to its name and the kind its rows take.
    /// </summary>
    protected CatalogTable(string name, string kind)
        : base(name, typeof(TRecord), kind)
        {
        // The base receives name and kind before these checks run, so a null reaches the base
        // constructor first.
        System.ArgumentNullException.ThrowIfNull(name);
        System.ArgumentNullException.ThrowIfNull(kind);
        }

    /// <inheritdoc/>
    public sealed override string Naming(IDbObject record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // Every query goes through Own, so a record of the wrong kind fails here with an
        // ArgumentException naming this table, not later inside a subclass.
        return NamingOf(Own(record));
        }

    /// <inheritdoc/>
    public sealed override string? Manufacturer(IDbObject record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return ManufacturerOf(Own(record));
        }

    /// <inheritdoc/>
    public sealed override string? Subtype(IDbObject record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return SubtypeOf(Own(record));
        }

    /// <inheritdoc/>
    public sealed override ImmutableArray<PortKind> PortKinds(IDbObject record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return PortKindsOf(Own(record));
        }

    /// <inheritdoc/>
    public sealed override string? Summary(IDbObject record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return SummaryOf(Own(record));
        }

    /// <inheritdoc/>
    public sealed override DescribeResult Describe(CatalogRef reference, IDbObject record, string? manufacturer)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // The reference is passed on unchecked; only the record must be present.
        return DescribeOf(reference, Own(record), manufacturer);
        }

    /// <summary>
    /// Adds a record to the catalog under this table and fills it in.
    /// </summary>
    public TRecord AddTo(ICatalog catalog, System.Action<TRecord> fill)
        {
        System.ArgumentNullException.ThrowIfNull(catalog);
        System.ArgumentNullException.ThrowIfNull(fill);
        // The wrapper hands fill the record already read as TRecord, and the record the catalog
        // returns is checked again, so a catalog that returns another kind throws instead of being
        // passed on.
        return Own(catalog.AddRecord(this, record => fill(Own(record))));
        }

    /// <summary>
    /// The record as this table's kind; a record of another kind is refused.
    /// </summary>
    private TRecord Own(IDbObject record) =>
        record as TRecord ?? throw new System.ArgumentException($"{Name} holds no {record.GetType().Name}", nameof(record));
    }
