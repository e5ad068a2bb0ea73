using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Assistant.Complexes;

/// <summary>
/// What creating a complex would do, worked out without the project: which unit is which record,
/// which position each takes where the tool left it blank, what each signal names.
/// </summary>
internal sealed class ComplexPlan
{
    private ComplexPlan(ImmutableArray<PlannedUnit> units, ImmutableArray<PlannedSignal> signals)
    {
        Units = units;
        Signals = signals;
    }

    public ImmutableArray<PlannedUnit> Units { get; }

    private ImmutableArray<PlannedSignal> Signals { get; }

    private static readonly ImmutableArray<CatalogTable> UnitTables =
        CatalogTable.All.Where(table => DbAsuNodeTemplate.DeviceTypes.Contains(table.Type)
            || ControllerKind.Instance.ChildTables.Contains(table.Type)).ToImmutableArray();

    /// <summary>
    /// Resolves the units of the complex against the project's catalog and checks that they fit one
    /// another: positions name the units they denote, every control module stands on a controller of
    /// the complex and names which, and the signals name a field device of the complex and one of
    /// its connections.
    /// </summary>
    public static ComplexPlan Of(ICatalog catalog,
        ImmutableArray<CreateComplexUnit>? units, ImmutableArray<CreateComplexSignal>? signals)
    {
        ThrowIf.Argument.IsNull(catalog, nameof(catalog));
        // Null and empty both fail; a complex needs at least one unit.
        if (units is not { IsEmpty: false })
            throw new ToolFailure("invalid_argument", "Give the units of the complex: the devices it is made of");
        // A null entry fails with its index, so the caller can find it in the request.
        var planned = units.Value.Select((unit, index) => unit is null
            ? throw new ToolFailure("invalid_argument", $"units[{index}] is empty")
            : new PlannedUnit(CatalogRecords.Find(catalog,
                ToolArgs.Required(unit.Device, $"units[{index}].device"), UnitTables), unit)).ToImmutableArray();
        // Must run before CheckHosts and PlanSignals, which match units by position and need blank
        // positions filled.
        NumberPositions(planned);
        CheckHosts(planned);
        return new ComplexPlan(planned, PlanSignals(planned, signals ?? ImmutableArray<CreateComplexSignal>.Empty));
    }

    public static bool SameName(string name, string other)
    {
        ThrowIf.Argument.IsNull(name, nameof(name));
        ThrowIf.Argument.IsNull(other, nameof(other));
        // Positions, hosts and connection labels all compare case-insensitively in the current
        // culture, so "K1" and "k1" are the same name.
        return string.Equals(name, other, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// Brings every unit into the project and checks that each signal's connection exists on the
    /// device it is given to.
    /// </summary>
    public void BringDevices()
    {
        // Every unit is brought in before any signal is checked, because a device already in the
        // project may lack a connection its catalog record had.
        foreach (var unit in Units)
            unit.Bring();
        foreach (var signal in Signals)
        {
            var device = signal.Unit.Device;
            // A missing connection is reported with the device's connection titles and a describe
            // reference to inspect it.
            if (NumberedPort.Of(device).Any(port => SameName(port.Label, signal.Label)))
                continue;
            throw new ToolFailure("invalid_argument",
                $"{signal.Unit.Position}: the project already holds {device.DbName} without the connection {signal.Label}; "
                + $"describe {new CatalogRef("project", signal.Unit.Record.Table.Name, device.DbId)} shows its connections",
                NumberedPort.TitlesOf(device));
        }
    }

    /// <summary>
    /// The text of the template's own signal in every connection the complex names: every one of
    /// them, because a port of the complex carries one per connection used however it was filled.
    /// </summary>
    public ImmutableArray<TemplateSignalText> TextsIn(DbAsuNodeTemplate complex)
    {
        ThrowIf.Argument.IsNull(complex, nameof(complex));
        var connections = complex.Connections;
        return Signals.Select(signal => new TemplateSignalText(
            ConnectionOf(connections, signal), signal.Text)).ToImmutableArray();
    }

    private static AsuTemplateConnection ConnectionOf(
        ImmutableArray<AsuTemplateConnection> connections, PlannedSignal signal) =>
        connections.Where(connection => ReferenceEquals(connection.Unit, signal.Unit.Unit))
            .FirstOrDefault(connection => SameName(
                PortLabels.Of(connection.Device.Connections())[connection.ConnectionIndex], signal.Label))
        ?? throw new InvalidOperationException(signal.Unit.Position + " joined the complex without the connection " + signal.Label);

    private static void NumberPositions(ImmutableArray<PlannedUnit> units)
    {
        var letter = new AsuLetterCodes();
        var taken = new List<string>();
        // Given positions are collected first, so generated ones avoid all of them, even those
        // listed later.
        foreach (var unit in units.Where(unit => unit.Position.Length > 0))
        {
            if (taken.Any(position => SameName(position, unit.Position)))
                throw new ToolFailure("invalid_argument",
                    "Position " + unit.Position + " is given twice: a position names one unit of the complex");
            taken.Add(unit.Position);
        }
        foreach (var unit in units.Where(unit => unit.Position.Length == 0))
        {
            // Falls back to the cabinet-device letter code when the kind yields none; each new
            // position joins taken, so two blanks of one kind get distinct numbers.
            unit.Number(NumberedNames.Next(
                StandaloneDeviceKind.LetterCode(unit.Device, unit.Installation, letter) ?? letter.CabinetDevice,
                taken));
            taken.Add(unit.Position);
        }
    }

    private static void CheckHosts(ImmutableArray<PlannedUnit> units)
    {
        var controllers = units.Where(unit => unit.IsController).Select(unit => unit.Position).ToImmutableArray();
        foreach (var module in units.Where(unit => unit.IsModule))
        {
            // A module that can stand alone is allowed without controllers; otherwise at least one
            // controller is required.
            if (controllers.IsEmpty && !module.CanStand)
                throw new ToolFailure("invalid_argument",
                    module.Position + ": a control module hangs on a controller of the complex, and the complex has none");
            var host = module.Host;
            // A named host must be a controller of this complex; with no host named, any
            // controller will do.
            if (host is not null && !controllers.Any(controller => SameName(controller, host)))
                throw new ToolFailure("invalid_argument",
                    module.Position + ": the complex has no controller " + host, controllers);
        }
    }

    private static ImmutableArray<PlannedSignal> PlanSignals(ImmutableArray<PlannedUnit> units,
        ImmutableArray<CreateComplexSignal> signals)
    {
        // Only field devices can carry signals; modules and controllers are never matched.
        var fields = units.Where(unit => unit.IsFieldDevice).ToImmutableArray();
        var planned = ImmutableArray.CreateBuilder<PlannedSignal>(signals.Length);
        for (var index = 0; index < signals.Length; index++)
        {
            // Each entry fails with its index, so the caller can locate the bad one.
            var signal = signals[index] ??
                throw new ToolFailure("invalid_argument", $"signals[{index}] is empty");
            var position = ToolArgs.Filled(signal.Unit, $"signals[{index}].unit");
            var unit = fields.FirstOrDefault(field => SameName(field.Position, position)) ??
                throw new ToolFailure("invalid_argument",
                    "The complex has no field device " + position + ": signals are the connections of field devices",
                    ImmutableArray.ToImmutableArray(fields.Select(field => field.Position)));
            var port = PortOf(unit, ToolArgs.Filled(signal.Connection, $"signals[{index}].connection"));
            // A name the complex gives twice would be two rows of the port whose own name set is one
            // row per distinct name: refused rather than stored twice.
            if (planned.Any(other => ReferenceEquals(other.Unit, unit) && SameName(other.Label, port.Label)))
                throw new ToolFailure("invalid_argument", unit.Position + " " + port.Label + " is named twice");
            // The port's own label is stored rather than the given spelling, so case differences
            // never reach the template.
            planned.Add(new PlannedSignal(unit, port.Label, SignalTextFill.Of(signal).Apply(AsuSignalText.Empty)));
        }
        return planned.MoveToImmutable();
    }

    private static NumberedPort PortOf(PlannedUnit unit, string connection) =>
        NumberedPort.Named(unit.Device, connection) ?? throw new ToolFailure("invalid_argument",
            unit.Position + " has no connection " + connection, NumberedPort.TitlesOf(unit.Device));
}
