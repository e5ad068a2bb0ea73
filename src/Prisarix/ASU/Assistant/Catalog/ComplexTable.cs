using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// The catalog table for complex units — templates of composites that are attached to the project with their units and wiring.
/// </summary>
public sealed class ComplexTable : CatalogTable<DbAsuNodeTemplate>
    {
    private const string TableName = "AsuNodeTemplate";

    /// <summary>
    /// Indexed by the unit's exact runtime type in DescribeOf, so a unit of any type not listed
    /// here throws there rather than getting a role.
    /// </summary>
    private static readonly ConstantDictionary<System.Type, string> Roles =
        ConstantDictionary.Create<System.Type, string>(
            (typeof(DbAsuNodeTemplateFieldDevice), "field"),
            (typeof(DbAsuNodeTemplateController), "controller"),
            (typeof(DbAsuNodeTemplateModule), "module"));

    /// <summary>
    /// The table as its name places it.
    /// </summary>
    public ComplexTable()
        : base(TableName, "complex")
        {
        }

    /// <summary>
    /// The reference to a template in the project's catalog.
    /// </summary>
    public static CatalogRef RefOf(DbAsuNodeTemplate template)
        {
        System.ArgumentNullException.ThrowIfNull(template);
        // The catalog name is fixed to "project" and the table name is shared with the
        // constructor, so references made here match the table's own.
        return new("project", TableName, template.DbId);
        }

    /// <summary>
    /// Complex units are made by their own command.
    /// </summary>
    protected override string MadeBy => "create_complex";

    /// <summary>
    /// A template describes no fields.
    /// </summary>
    public override System.Collections.Immutable.ImmutableArray<FieldView> FieldsOf(ICatalog _, IDbObject __) => ImmutableArray<FieldView>.Empty;

    /// <summary>
    /// The title is the whole of the name.
    /// </summary>
    protected override string NamingOf(DbAsuNodeTemplate record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // A template without a name reads as an empty title, never null.
        return record.DbNaming ?? string.Empty;
        }

    /// <summary>
    /// A template belongs to no maker.
    /// </summary>
    protected override string? ManufacturerOf(DbAsuNodeTemplate _) => null;

    /// <summary>
    /// A template is filed under no subtype.
    /// </summary>
    protected override string? SubtypeOf(DbAsuNodeTemplate _) => null;

    /// <summary>
    /// The kinds the template's signal connections ask for, each once.
    /// </summary>
    protected override System.Collections.Immutable.ImmutableArray<PortKind> PortKindsOf(DbAsuNodeTemplate record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        return record.Connections.Select(signal =>
            {
            // Each connection is reduced to the kind a field device needs for it, so two
            // connections of different types needing the same kind count once after Distinct.
            return PortKind.NeededBy(signal.Connection.ConnectionType());
            }).Distinct().ToImmutableArray();
        }

    /// <summary>
    /// The units the template holds, each with its place and device.
    /// </summary>
    protected override string SummaryOf(DbAsuNodeTemplate record)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // The index is the unit's place in Units and stands in when the unit has no position;
        // TrimEnd drops the trailing space left when the unit has no catalog device, giving "A1"
        // rather than "A1 ".
        return string.Join(", ", record.Units.Select((unit, index) => $"{unit.PositionOrPlace(index)} {unit.CatalogDevice?.DbName}".TrimEnd()));
        }

    /// <summary>
    /// The units the template holds, and every signal with its text and the controller port it lands on.
    /// </summary>
    protected override Prisarix.ASU.Bridge.Contract.Tools.DescribeResult DescribeOf(CatalogRef reference, DbAsuNodeTemplate record, string? manufacturer)
        {
        System.ArgumentNullException.ThrowIfNull(record);
        // UnitIndex and ConnectionIndex below must index the same Units order and the device's
        // connection list as PortLabels sees it, or the labels fall on the wrong ports.
        var units = record.Units.Select((unit, index) => new UnitView(unit.PositionOrPlace(index), Roles[unit.GetType()], unit.CatalogDevice?.DbName ?? string.Empty, unit.InstanceTag));
        var signals = record.Connections.Select(signal =>
            {
            // Empty texts become null through Filled, so a signal reports no name, range or scheme
            // rather than blank strings.
            var text = record.TextOf(signal.Unit, signal.Connection);
            return new ComplexSignalView(signal.Unit.PositionOrPlace(signal.UnitIndex), PortLabels.Of(signal.Device.Connections())[signal.ConnectionIndex], Filled(text.Name), Filled(text.Range.Text), Filled(text.ConnectionScheme), PortOf(record, signal));
            });
        // Only complexes fill the instance prefix, units and signals; the port list stays empty
        // because the signals carry the wiring.
        return new(reference.ToString(), Kind, null, record.DbName ?? string.Empty, NamingOf(record), manufacturer, ImmutableArray<PortView>.Empty, record.InstancePrefix, units.ToImmutableArray(), signals.ToImmutableArray(), ImmutableArray<FieldView>.Empty);
        }

    /// <summary>
    /// A signal's end on a controller, written with the port when the link names one.
    /// </summary>
    private static string? PortOf(DbAsuNodeTemplate template, AsuTemplateConnection signal)
        {
        // Only the first link matching both unit and train is used; with no match the signal
        // reports no controller end.
        var link = template.Links.FirstOrDefault(link => link.SignalUnitId == signal.Unit.UnitId && link.TrainId == signal.Connection.TrainId);
        // With ControllerText "PLC1" and PortText "DI3" this gives "PLC1: DI3"; an empty port text
        // leaves just "PLC1".
        return link is null ? null : link.PortText.Length == 0 ? link.ControllerText : $"{link.ControllerText}: {link.PortText}";
        }

    /// <summary>
    /// The text when it has been given, no answer when it has not.
    /// </summary>
    private static string? Filled(string text) => text.Length == 0 ? null : text;
    }
