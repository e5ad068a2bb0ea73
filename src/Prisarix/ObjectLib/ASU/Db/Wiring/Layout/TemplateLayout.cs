using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

/// <summary>
/// The layout of the controllers of a node template: each controller, and each module that stands on its own, with
/// the signals the template ties to its ports and the modules hung on it.
/// </summary>
public sealed class TemplateLayout<S> where S : IUnitSignal
{
    private TemplateLayout(ImmutableArray<ControllerLayout<S, DbAsuNodeTemplateUnit>> controllers)
    {
        Controllers = controllers;
    }

    /// <summary>The controllers, then the modules that stand on their own, in the order of the units.</summary>
    public ImmutableArray<ControllerLayout<S, DbAsuNodeTemplateUnit>> Controllers { get; }

    /// <summary>
    /// The layout of the template <paramref name="template"/> over its signals <paramref name="signals"/>, keeping
    /// <paramref name="reserve"/> percent of the addresses of the ports in reserve.
    /// </summary>
    public static TemplateLayout<S> Of(DbAsuNodeTemplate template, ImmutableArray<S> signals, double reserve)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        return Of(template.Units, template.Links, signals, reserve);
    }

    /// <summary>
    /// The layout of the units <paramref name="units"/> of a template, whose signals <paramref name="signals"/> are tied
    /// to the ports by <paramref name="links"/>.
    /// </summary>
    public static TemplateLayout<S> Of(ImmutableArray<DbAsuNodeTemplateUnit> units, IEnumerable<DbAsuNodeTemplateLink> links,
        ImmutableArray<S> signals, double reserve)
    {
        Guard.ThrowIf.Argument.IsNull(links);
        var signalOf = new Dictionary<(int, int), S>();
        foreach (var signal in signals)
            signalOf[(signal.Unit.UnitId, signal.Connection.TrainId)] = signal;
        // A signal is tied to one port only: the first tie of a signal wins.
        var tied = new HashSet<(int, int)>();
        var linksOf = links.Where(link => tied.Add((link.SignalUnitId, link.TrainId))
                && signalOf.ContainsKey((link.SignalUnitId, link.TrainId)))
            .ToLookup(link => link.ControllerUnitId,
                link => new PortLink<S>(signalOf[(link.SignalUnitId, link.TrainId)], link.PortId, link.SortOrder));
        var rules = new LayoutRules<S, DbAsuNodeTemplateUnit>(unit => linksOf[unit.UnitId].ToImmutableArray(), reserve,
            PortFill<S>.OnPorts, TemplateUnits.Instance);

        var hosts = units.OfType<DbAsuNodeTemplateController>().Select(host => host.UnitId).ToImmutableHashSet();
        var controllers = units.Where(unit => unit is DbAsuNodeTemplateController
                || unit is DbAsuNodeTemplateModule { HostUnitId: var host } && !hosts.Contains(host))
            .Select(unit => rules.Of(unit, unit.CatalogDevice, CabinetDeviceKind.OfRow(unit.CatalogDevice),
                unit is DbAsuNodeTemplateController
                    ? units.OfType<DbAsuNodeTemplateModule>()
                        .Where(module => module.HostUnitId == unit.UnitId)
                        .Select(module => new HungUnit<DbAsuNodeTemplateUnit>(module, module.CatalogDevice, module.HostPortId))
                        .ToImmutableArray()
                    : ImmutableArray<HungUnit<DbAsuNodeTemplateUnit>>.Empty))
            .ToImmutableArray();
        return new TemplateLayout<S>(controllers);
    }
}
