using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.TrainDevices;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// A node template of the catalog: a kit whose items are the units of the node, one for each device, the ties of the
/// field devices' signals to the ports of the controllers, and the texts of the signals.
/// </summary>
[DataType(Name = "AsuNodeTemplate", Text = AsuDbLocalizationDictionary.Node)]
public sealed class DbAsuNodeTemplate : DbUtilitySet
{
    /// <summary>
    /// The catalog tables of the devices a unit of a template may be: the devices of a cabinet, then the field
    /// devices.
    /// </summary>
    public static ImmutableArray<Type> DeviceTypes { get; } = ImmutableArray.Create(
        typeof(DbOpsController),
        typeof(DbOpsControlAndOperationDevice),
        typeof(DbAsuIoModule),
        typeof(DbOpsReservePowerSupply),
        typeof(DbAsuSensor),
        typeof(DbAsuSwitchingDevice),
        typeof(DbOpsExecutiveDevice));

    /// <summary>The prefix the names of the template's instances start with.</summary>
    [DataFieldPrimitive(Name = "InstancePrefix")]
    public string InstancePrefix { get; set; } = string.Empty;

    /// <summary>The template's units, in the kit's order.</summary>
    public ImmutableArray<DbAsuNodeTemplateUnit> Units => GetChildren<DbAsuNodeTemplateUnit>().ToImmutableArray();

    /// <summary>The template's controllers, in the kit's order.</summary>
    public ImmutableArray<DbAsuNodeTemplateController> Controllers =>
        GetChildren<DbAsuNodeTemplateController>().ToImmutableArray();

    /// <summary>
    /// The template's standing units: its controllers and modules, which every instance of the template brings with it,
    /// in the kit's order.
    /// </summary>
    public ImmutableArray<DbAsuNodeTemplateUnit> StandingUnits =>
        Units.Where(unit => unit is DbAsuNodeTemplateController or DbAsuNodeTemplateModule).ToImmutableArray();

    /// <summary>
    /// The template's signals: the connections of the devices of its field-device units, unit by unit in the kit's
    /// order and connection by connection in the device's order.
    /// </summary>
    public ImmutableArray<AsuTemplateConnection> Connections =>
        Units.SelectMany((unit, unitIndex) => unit is DbAsuNodeTemplateFieldDevice && unit.CatalogDevice is { } device
                ? device.Connections().Select((connection, index) =>
                    new AsuTemplateConnection(unitIndex, unit, device, index, connection))
                : Enumerable.Empty<AsuTemplateConnection>())
            .ToImmutableArray();

    /// <summary>The ties of the template's signals to the ports of its controllers and modules.</summary>
    public ImmutableArray<DbAsuNodeTemplateLink> Links => GetChildren<DbAsuNodeTemplateLink>().ToImmutableArray();

    /// <summary>
    /// Adds the unit <paramref name="unit"/> to the template with the next free unit id, and hands it back.
    /// </summary>
    public DbAsuNodeTemplateUnit AddUnit(DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        unit.UnitId = NextUnitId();
        Children.Add(unit);
        return unit;
    }

    /// <summary>The unit id the next unit added gets: one past the largest id of the units.</summary>
    public int NextUnitId() => Units.Select(unit => unit.UnitId).DefaultIfEmpty(0).Max() + 1;

    /// <summary>
    /// Ties the template's signals anew: the ties held are dropped and <paramref name="links"/> take their place.
    /// </summary>
    public void ReplaceLinks(ImmutableArray<DbAsuNodeTemplateLink> links)
    {
        Children.Remove(item => item is DbAsuNodeTemplateLink);
        foreach (var link in links)
            Children.Add(link);
    }

    /// <summary>
    /// The controller or module unit that the template ties the signal of the connection <paramref name="connection"/>
    /// of the unit <paramref name="unit"/> to; null when the template ties it to none.
    /// </summary>
    public DbAsuNodeTemplateUnit? HolderOf(DbAsuNodeTemplateUnit unit, DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        Guard.ThrowIf.Argument.IsNull(connection);
        return Links.FirstOrDefault(link => link.SignalUnitId == unit.UnitId && link.TrainId == connection.TrainId)?.Controller;
    }

    /// <summary>
    /// The text the template gives the signal of the connection <paramref name="connection"/> of the unit
    /// <paramref name="unit"/>; <see cref="AsuSignalText.Empty"/> when it gives none.
    /// </summary>
    public AsuSignalText TextOf(DbAsuNodeTemplateUnit unit, DbOpsTrainKitItem connection)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        Guard.ThrowIf.Argument.IsNull(connection);
        return GetChildren<DbAsuNodeTemplateText>()
            .FirstOrDefault(text => text.UnitId == unit.UnitId && text.TrainId == connection.TrainId)?.Text
            ?? AsuSignalText.Empty;
    }

    /// <summary>
    /// Gives the template's signals the texts <paramref name="texts"/>: the texts held are dropped, and a signal whose
    /// text is empty keeps none.
    /// </summary>
    public void ReplaceTexts(ImmutableArray<TemplateSignalText> texts)
    {
        Children.Remove(item => item is DbAsuNodeTemplateText);
        foreach (var text in texts.Where(text => !text.Text.IsEmpty))
        {
            Children.Add(new DbAsuNodeTemplateText
            {
                UnitId = text.Connection.Unit.UnitId,
                TrainId = text.Connection.Connection.TrainId,
                Text = text.Text,
            });
        }
    }
}
