using System;
using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.Assistant.Complexes;

/// <summary>
/// A unit of a complex being laid out: <see cref="Record">a catalog record</see> plus the parameters the owner
/// filled in, <see cref="Position">the position</see> and <see cref="Host">the host</see> of a module.
/// </summary>
internal sealed class PlannedUnit
{
    /// <summary>
    /// Null means no installation was given or it could not be parsed; Installation then falls back
    /// to Program, but NewUnit leaves a field device's own default untouched.
    /// </summary>
    private readonly AsuDeviceInstallation? _installation;
    private IDbObject? _device;

    /// <summary>Checks the elements of a single unit; the position of it may arrive later.</summary>
    public PlannedUnit(CatalogRecord record, CreateComplexUnit given)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(record);
        Prisarix.Guard.ThrowIf.Argument.IsNull(given);

        Record = record;
        // The three flags are read once from the catalog record, before any Bring, so they do not
        // change when Device later points to the project's copy.
        IsFieldDevice = DbAsuNodeTemplateUnit.IsFieldDevice(record.Record);
        IsModule = DbAsuNodeTemplateUnit.IsModule(record.Record);
        CanStand = CabinetKind.Instance.TakesModule(record.Record);
        // A blank or missing position becomes the empty string, never null, so the Length check
        // below and Number can rely on a string.
        Position = ToolArgs.Optional(given.Position) ?? string.Empty;
        Host = ToolArgs.Optional(given.Host);
        // ParseOrNull yields null for an unknown name as well as for none, so a misspelt
        // installation is not refused here and is simply dropped.
        _installation = InstallationNames.ParseOrNull(given.Installation);

        // The name on which the owner recognizes the unit being complained about, the position or, lacking that, the record.
        string name = Position.Length > 0 ? Position : record.Ref.ToString();

        // Installation belongs to a field device only, a unit without it may not take it.
        if (!IsFieldDevice && _installation != null)
            throw new ToolFailure("invalid_argument", name + ": installation is for a field device");

        // A module hangs on a host of the complex, host is the very property of a module.
        if (Host != null && !IsModule)
            throw new ToolFailure("invalid_argument", name + ": only a module hangs on a host, a controller of the complex");
    }

    /// <summary>The record the unit is made of.</summary>
    public CatalogRecord Record
    {
        get;
    }
    /// <summary>The position of the unit, free text.</summary>
    public string Position
    {
        get; private set;
    }
    /// <summary>The position of the host of a module.</summary>
    public string? Host
    {
        get;
    }

    /// <summary><see langword="true"/> if the record is a field device.</summary>
    public bool IsFieldDevice
    {
        get;
    }
    /// <summary><see langword="true"/> if the record is a module.</summary>
    public bool IsModule
    {
        get;
    }
    /// <summary><see langword="true"/> if the cabinet kind takes the record as a module.</summary>
    public bool CanStand
    {
        get;
    }
    /// <summary><see langword="true"/> if the record is a controller of the complex.</summary>
    public bool IsController => !IsFieldDevice && !IsModule;

    /// <summary>
    /// The installation of the device, the default one if none was given.
    /// </summary>
    public AsuDeviceInstallation Installation => _installation ?? AsuDeviceInstallation.Program;

    /// <summary>
    /// The device the new unit is made of: the project's copy once <see cref="Bring">brought</see>, the catalog
    /// record before.
    /// </summary>
    public IDbObject Device => _device ?? Record.Record;

    /// <summary>
    /// The unit written for this plan, set by <see cref="Joined"/>.
    /// </summary>
    public DbAsuNodeTemplateUnit Unit
    {
        // Left unset until Joined is called; reading it before then gives whatever default the
        // property holds, not a written unit.
        get;
        private set;
    }

    /// <summary>
    /// Sets the <see cref="Position"/> of the unit.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="position"/> is <see langword="null"/>.</exception>
    public void Number(string position)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(position);

        Position = position;
    }

    /// <summary>
    /// Brings the record into the project, once the parameters are checked.
    /// </summary>
    public void Bring() => _device = Record.Bring<IDbObject>();

    /// <summary>
    /// Makes a new unit of the <see cref="Device"/>, with the position and, for a field device, the installation given.
    /// </summary>
    public DbAsuNodeTemplateUnit NewUnit()
    {
        // Device is the project's copy only after Bring; calling NewUnit earlier builds the unit
        // on the catalog record itself.
        DbAsuNodeTemplateUnit unit = DbAsuNodeTemplateUnit.For(Device);
        unit.Position = Position;

        // Only a field device takes an installation, and only one that was given.
        if (unit is DbAsuNodeTemplateFieldDevice field && _installation is AsuDeviceInstallation installation)
            field.Installation = installation;
        // A non-field unit never gets an installation here, matching the constructor, which
        // already refused one given to it.
        return unit;
    }

    /// <summary>
    /// Keeps the unit written for this plan.
    /// </summary>
    public void Joined(DbAsuNodeTemplateUnit unit)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(unit);

        Unit = unit;
    }
}
