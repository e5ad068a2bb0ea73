using System.Collections.Immutable;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// A catalogue table over the product records.
/// </summary>
/// <remarks>
/// <para>
/// The table is abstract and the element classes supply what differs:
/// the table <see cref="CatalogTable.Name"/> and
/// <see cref="CatalogTable.Kind"/>. <see cref="FieldsOf"/> and
/// <see cref="PortKindsOf"/> are empty: these records have no
/// free-form fields and no ports of their own.
/// </para>
/// </remarks>
public abstract class ProductTable<TRecord> : CatalogTable<TRecord>
    where TRecord : class, Prisarix.Data.IDbObject
{
    /// <summary>
    /// Initializes the table.
    /// </summary>
    /// <param name="name">The database table name.</param>
    /// <param name="kind">The tool-facing kind.</param>
    protected ProductTable(string name, string kind)
        : base(name, kind)
    {
        // The base constructor has already run with these values by the time these checks throw.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(kind);
    }

    /// <inheritdoc/>
    protected override string MadeBy => "the user in the window of the database";

    /// <summary>
    /// A product has no free-form fields.
    /// </summary>
    public override ImmutableArray<FieldView> FieldsOf(ICatalog catalog, Prisarix.Data.IDbObject owner)
        => ImmutableArray<FieldView>.Empty;

    /// <summary>
    /// A product has no ports of its own.
    /// </summary>
    protected override ImmutableArray<Prisarix.ObjectLib.ASU.Db.Wiring.Ports.PortKind> PortKindsOf(TRecord _)
        => ImmutableArray<Prisarix.ObjectLib.ASU.Db.Wiring.Ports.PortKind>.Empty;

    /// <inheritdoc/>
    protected override DescribeResult DescribeOf(
        CatalogRef reference,
        TRecord record,
        string manufacturer)
    {
        // Reference is not checked; it is only turned into text for the result.
        Guard.ThrowIf.Argument.IsNull(record);

        // Ports, utilities, complex signals and fields are always empty and position is always
        // null, matching FieldsOf and PortKindsOf; a null DbName gives an empty name.
        return new DescribeResult(
            Ref: reference.ToString(),
            Kind: Kind,
            Type: SubtypeOf(record),
            Name: record.DbName ?? string.Empty,
            Naming: NamingOf(record),
            Manufacturer: manufacturer,
            Ports: ImmutableArray<PortView>.Empty,
            Prefix: null,
            Units: ImmutableArray<UnitView>.Empty,
            Signals: ImmutableArray<ComplexSignalView>.Empty,
            Fields: ImmutableArray<FieldView>.Empty);
    }
}
