using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// A table of the catalog, one type of record of the databases.
/// </summary>
public abstract class CatalogTable : ICatalogTable
{
    /// <param name="name">The canonical name of the table.</param>
    /// <param name="type">The type of <see cref="IDbObject"/> the table stands for.</param>
    /// <param name="kind">The naming of a single record of the table, rendered into messages.</param>
    /// <exception cref="ArgumentNullException">Any of the parameters is <see langword="null"/>.</exception>
    protected CatalogTable(string name, Type type, string kind)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(type);
        Guard.ThrowIf.Argument.IsNull(kind);

        Name = name;
        Type = type;
        Kind = kind;
    }

    /// <summary>The naming of a record.</summary>
    public abstract string Naming(IDbObject record);

    /// <summary>The manufacturer of a record, <see langword="null"/> if none is known.</summary>
    public abstract string? Manufacturer(IDbObject record);

    /// <summary>The sort of a record, <see langword="null"/> if there is none.</summary>
    public abstract string? Subtype(IDbObject record);

    /// <summary>The kinds of the ports of a record.</summary>
    public abstract ImmutableArray<PortKind> PortKinds(IDbObject record);

    /// <summary>A short summary of a record, <see langword="null"/> if there is none.</summary>
    public abstract string? Summary(IDbObject record);

    /// <summary>The record as a tool describes it.</summary>
    public abstract DescribeResult Describe(CatalogRef reference, IDbObject record, string? manufacturer);

    public string Name { get; }

    /// <summary>
    /// The type of record of the table.
    /// </summary>
    public Type Type { get; }
    public string Kind { get; }

    /// <summary>
    /// The tool the table's new records are made with.
    /// </summary>
    protected virtual string? MadeBy => "create_record";

    /// <summary>
    /// <see langword="true"/> if the table's records carry connections of their own.
    /// </summary>
    public virtual bool HasConnections => false;

    /// <summary>
    /// <see langword="true"/> if the table's records are made with <c>create_record</c>.
    /// </summary>
    private bool IsEditable => MadeBy == "create_record";

    /// <summary>
    /// The fields changed in a record.
    /// </summary>
    public virtual ImmutableArray<FieldView> FieldsOf(ICatalog catalog, IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(catalog);
        Guard.ThrowIf.Argument.IsNull(record);

        return Fields(catalog).ChangedIn(record);
    }

    /// <summary>
    /// The metadata fields of the table's records.
    /// </summary>
    public RecordFields Fields(ICatalog catalog)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(catalog);

        return RecordFields.Of(catalog, this, "A record of kind " + Kind);
    }

    /// <summary>
    /// The table by its canonical name, <see langword="null"/> if there is no such table.
    /// </summary>
    public static CatalogTable? Named(string name)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(name);

        // Matches ignoring case, so "elwire" finds the cable table.
        return All.FirstOrDefault(table => string.Equals(table.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The tables whose records are of the given kind.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="kind"/> is <see langword="null"/>.</exception>
    /// <exception cref="ToolFailure"><paramref name="kind"/> is none of <see cref="CatalogKinds"/>.</exception>
    public static ImmutableArray<CatalogTable> OfKind(string kind)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(kind);

        string wanted = kind.Trim();
        // Several tables can share one kind, such as the two "module" tables; all of them are
        // returned.
        ImmutableArray<CatalogTable> tables = All.Where(table => string.Equals(table.Kind, wanted, StringComparison.OrdinalIgnoreCase)).ToImmutableArray();
        return tables.IsEmpty ? throw new ToolFailure("invalid_argument", "No records are of kind '" + kind + "'", CatalogKinds.All) : tables;
    }

    /// <summary>
    /// The table of a new record of the given kind.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="kind"/> is <see langword="null"/>.</exception>
    /// <exception cref="ToolFailure">
    /// <paramref name="kind"/> is none of <see cref="CatalogKinds"/>, or its records are made by another tool.
    /// </exception>
    public static CatalogTable ForNew(string kind)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(kind);

        // OfKind never returns an empty array, so [0] is safe; of tables sharing a kind the first
        // in All is taken for a new record.
        CatalogTable table = OfKind(kind)[0];
        return table.IsEditable
            ? table
            : throw new ToolFailure("invalid_argument", "A " + table.Kind + " is made by " + table.MadeBy);
    }

    /// <summary>
    /// The display title of an enumeration value, <see langword="null"/> if it has none.
    /// </summary>
    protected static string? TitleOf(Enum value)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(value);

        string title = EnumManager.GetStringValue(value.GetType(), value);
        // An enumeration value without a display title gives an empty string here, which is turned
        // into null.
        return title.Length == 0 ? null : title;
    }

    /// <summary>
    /// The first of the given texts that is not blank, trimmed; <see langword="null"/> if there is none.
    /// </summary>
    protected static string? FirstFilled(params string[] texts)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(texts);

        // Null entries are skipped as blank; the text returned is trimmed.
        return texts.Select(text => text?.Trim()).FirstOrDefault(text => !string.IsNullOrEmpty(text));
    }

    /// <summary>
    /// The complexes table.
    /// </summary>
    public static ComplexTable Complexes { get; } = new();

    /// <summary>
    /// The catalog's tables, the complexes first.
    /// </summary>
    public static ImmutableArray<CatalogTable> All { get; } = ImmutableArray.Create<CatalogTable>(
        Complexes,
        new FieldDeviceTable<Prisarix.ObjectLib.ASU.Db.Catalog.Devices.DbAsuSensor>("AsuSensor", "sensor", sensor => sensor.SensorKind),
        new FieldDeviceTable<Prisarix.OPS.Db.DbTables.DbDevices.DbOpsExecutiveDevice>("OpsExecutiveDevice", "actuator", actuator => actuator.ExecDevType),
        new FieldDeviceTable<Prisarix.ObjectLib.ASU.Db.Catalog.Devices.DbAsuSwitchingDevice>("AsuSwitchingDevice", "switching", device => device.SwitchingKind),
        new CabinetDeviceTable<Prisarix.OPS.Db.DbTables.DbDevices.DbOpsController>("OpsController", "controller", controller => controller.DbControllerType),
        new CabinetDeviceTable<Prisarix.ObjectLib.ASU.Db.Catalog.Devices.DbAsuIoModule>("AsuIoModule", "module", null),
        new CabinetDeviceTable<Prisarix.OPS.Db.DbTables.DbDevices.DbOpsControlAndOperationDevice>("OpsControlAndOperationDevice", "module", module => module.DbControlAndOperationDeviceType),
        new CabinetDeviceTable<Prisarix.OPS.Db.DbTables.DbDevices.DbOpsReservePowerSupply>("DbOpsReservePowerSupply", "power supply", supply => supply.DeviceType),
        new ConnectionTable(),
        new CableTable(),
        new MaterialTable()
    );

    /// <summary>
    /// The tables whose records are made with <c>create_record</c>.
    /// </summary>
    public static ImmutableArray<CatalogTable> Editable { get; } = All.Where(table => table.IsEditable).ToImmutableArray();
}
