using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// Заполнение контроллера проекта: раскладка <see cref="PortFill{S}"/> с обозначением устройства
/// и порядковыми номерами портов внутри каждого обозначения вида порта.
/// </summary>
public sealed class ControllerFill
{
    private readonly PortFill<DeviceConnection> _layout;

    private ControllerFill(
        PortFill<DeviceConnection> layout,
        DeviceMarking device)
    {
        _layout = layout;
        Marking = device.Text;
        var ports = new Dictionary<DevicePort<DeviceConnection>, ControllerPort>();
        // Port numbers restart for every kind designation, and designations are compared without
        // regard to case. For example, kinds AI, DI, ai would give numbers 1, 1, 2.
        var serials = new Dictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
        foreach (var port in layout.Ports)
        {
            var number = serials.GetValueOrDefault(port.Kind.Designation) + 1;
            serials[port.Kind.Designation] = number;
            // Add throws if the layout lists the same port twice.
            ports.Add(port, new ControllerPort(port, number, device));
        }

        // Ports keep the layout order, which is the order that PortOf searches.
        Ports = layout.Ports.Select(port => ports[port]).ToImmutableArray();
        Types = layout.Kinds
            .Select(kind => new TypeFill(
                kind,
                kind.Ports.Select(port => ports[port]).ToImmutableArray()))
            .ToImmutableArray();
        Signals = layout.Signals;
    }

    /// <summary>Обозначение устройства.</summary>
    public string Marking { get; }

    /// <summary>Порты контроллера все вместе — в том же порядке, в каком <see cref="PortOf"/> их ищет.</summary>
    public ImmutableArray<ControllerPort> Ports { get; }

    /// <summary>Виды портов в порядке раскладки, каждый с занятостью.</summary>
    public ImmutableArray<TypeFill> Types { get; }

    /// <summary>Подключения контроллера.</summary>
    public ImmutableArray<DeviceConnection> Signals { get; }

    /// <summary>Сколько портов у контроллера.</summary>
    public int Capacity => Ports.Length;

    /// <summary>Сколько портов занято.</summary>
    public int Used => _layout.Used;

    /// <summary>Сколько портов свободно.</summary>
    public int Free => Ports.Count(port => port.IsFree);

    /// <summary>Есть ли переполнение хотя бы в одном из видов.</summary>
    public bool IsOverloaded => Types.Any(type => type.IsOverloaded);

    /// <summary>Заполнение контроллера по раскладке его портов и обозначению устройства.</summary>
    public static ControllerFill Of(PortFill<DeviceConnection> fill, DeviceMarking device)
    {
        ThrowIf.Argument.IsNull(fill);
        ThrowIf.Argument.IsNull(device);
        return new ControllerFill(fill, device);
    }

    /// <summary>Порт, который держит сигнал, или <see langword="null"/>, если сигнал не стоит в этом контроллере.</summary>
    public ControllerPort? PortOf(SignalKey signal)
        => Ports.FirstOrDefault(port => port.Holds(signal));
}
