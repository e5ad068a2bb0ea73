using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using System.Collections.Immutable;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog table for connection kinds — the cables and signal connections the devices' ports are typed by.
/// </summary>
public sealed class ConnectionTable : CatalogTable<DbOpsLink>
    {
    /// <summary>
    /// The table as its name places it.
    /// </summary>
    public ConnectionTable()
        : base("OpsSlotSocket", "connection")
        {
        }

    /// <summary>
    /// The title of the cable or signal the kind names.
    /// </summary>
    protected override string NamingOf(DbOpsLink record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // Title and port kind come from the same PortKind.Of value, so the kind offered and its
        // title always agree.
        return PortKind.Of(record).Title;
        }

    /// <summary>
    /// A cable and a signal connection belong to no maker.
    /// </summary>
    protected override string? ManufacturerOf(DbOpsLink _) => null;

    /// <summary>
    /// The class of the kind.
    /// </summary>
    protected override string? SubtypeOf(DbOpsLink record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return TitleOf(record.LinkType);
        }

    /// <summary>
    /// Offers the kind itself.
    /// </summary>
    protected override ImmutableArray<PortKind> PortKindsOf(DbOpsLink record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return ImmutableArray.Create(PortKind.Of(record));
        }

    /// <summary>
    /// What a field device with the kind asks for, when that is another kind from this one.
    /// </summary>
    protected override string? SummaryOf(DbOpsLink record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        var asked = PortKind.NeededBy(record).Title;
        // An empty string, not null, marks a kind that asks for itself; e.g. a kind whose needed
        // title is "4-20 mA" but its own is another gives "a field device with it asks for 4-20
        // mA".
        return asked == PortKind.Of(record).Title ? string.Empty : $"a field device with it asks for {asked}";
        }

    /// <summary>
    /// Carries no detail of its own — the kind is the whole of it.
    /// </summary>
    protected override DescribeResult DescribeOf(CatalogRef reference, DbOpsLink record, string? manufacturer)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // A connection kind has no ports, units, signals or fields of its own, so only its names
        // and class are filled.
        return new(reference.ToString(), Kind, SubtypeOf(record), record.DbName ?? string.Empty, NamingOf(record), manufacturer, ImmutableArray<PortView>.Empty, null, ImmutableArray<UnitView>.Empty, ImmutableArray<ComplexSignalView>.Empty, ImmutableArray<FieldView>.Empty);
        }
    }
