using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog table for a kind of device — its title, maker, subtype, and the connections it presents.
/// </summary>
/// <typeparam name="TDevice">The device record kind.</typeparam>
public abstract class DeviceTable<TDevice> : CatalogTable<TDevice>
    where TDevice : DbOpsDevice
    {
    /// <summary>
    /// How a count of the same connection kind reads ahead of the kind's title.
    /// </summary>
    private const string CountMark = "×";

    /// <summary>
    /// Reads the subtype a record is filed under.
    /// </summary>
    private readonly System.Func<TDevice, System.Enum?>? _subtype;

    /// <summary>
    /// The port a device's connection is presented on.
    /// </summary>
    protected abstract PortKind KindOf(DbOpsLink connectionType);

    /// <summary>
    /// Ties the table to its name, the kind its rows take, and the place their subtype reads from.
    /// </summary>
    protected DeviceTable(string name, string kind, System.Func<TDevice, System.Enum?>? subtype)
        : base(name, kind)
        {
        System.ArgumentNullException.ThrowIfNull(name);
        System.ArgumentNullException.ThrowIfNull(kind);
        // A null subtype reader is allowed and makes every record report no subtype.
        _subtype = subtype;
        }

    /// <summary>
    /// Devices carry connections.
    /// </summary>
    public override bool HasConnections => true;

    /// <summary>
    /// The specification description, or the description when that is all the record has.
    /// </summary>
    protected override string NamingOf(TDevice record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // The specification description wins when filled; with neither filled the title is empty,
        // never null.
        return FirstFilled(record.DbSpecDescription, record.DbDescription) ?? string.Empty;
        }

    /// <summary>
    /// The record's maker.
    /// </summary>
    protected override string? ManufacturerOf(TDevice record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return FirstFilled(record.Manufacturer);
        }

    /// <summary>
    /// The class of device the record is, wherever there is one to name.
    /// </summary>
    protected override string? SubtypeOf(TDevice record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // The reader may still return null for a record, which TitleOf is handed as it is.
        return _subtype is null ? null : TitleOf(_subtype(record));
        }

    /// <summary>
    /// The kinds the device presents, each once.
    /// </summary>
    protected override ImmutableArray<PortKind> PortKindsOf(TDevice record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // KindOf decides how each connection is presented, so subclasses set whether the kind is
        // the connection's own or what it asks for.
        return record.Connections().Select(connection => KindOf(connection.ConnectionType())).Distinct().ToImmutableArray();
        }

    /// <summary>
    /// The device's connection kinds, counted. A count reads ahead of the kind it counts.
    /// </summary>
    protected override string? SummaryOf(TDevice record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // Grouping is by title, so two kinds sharing a title are counted together.
        var groups = record.Connections().Select(connection => KindOf(connection.ConnectionType()).Title).GroupBy(title => title);
        // Groups keep the order of first appearance; three of one kind and one of another read as
        // "3×AI, DI".
        return string.Join(", ", groups.Select(group => group.Count() == 1 ? group.Key : $"{group.Count()}{CountMark}{group.Key}"));
        }

    /// <summary>
    /// The ports in their order, each with its number, label, kind and signal types.
    /// </summary>
    protected override DescribeResult DescribeOf(CatalogRef reference, TDevice record, string? manufacturer)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // Ports are listed in NumberedPort's order with its numbers, not deduplicated as in the
        // summary.
        var ports = NumberedPort.Of(record).Select(port =>
            {
            var kind = KindOf(port.Connection.ConnectionType());
            return new PortView(port.Number, port.Label, kind.Title, kind.SignalTypes);
            });
        return new(reference.ToString(), Kind, SubtypeOf(record), record.DbName ?? string.Empty, NamingOf(record), manufacturer, ports.ToImmutableArray(), null, ImmutableArray<UnitView>.Empty, ImmutableArray<ComplexSignalView>.Empty, ImmutableArray<FieldView>.Empty);
        }
    }
