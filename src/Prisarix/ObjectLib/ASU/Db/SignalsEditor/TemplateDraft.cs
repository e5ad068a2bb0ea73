using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// An edit of the modules and the signal ties of a node template that is kept aside until <see cref="Apply"/> writes
/// it into the template: modules added and signals tied show in <see cref="Layout"/> at once.
/// </summary>
public sealed class TemplateDraft
{
    private readonly DbAsuNodeTemplate _template;
    private readonly List<DbAsuNodeTemplateModule> _modules = new();
    private readonly List<DbAsuNodeTemplateLink> _links;

    /// <summary>The draft of the template <paramref name="template"/>, starting from its units and ties.</summary>
    public TemplateDraft(DbAsuNodeTemplate template)
    {
        Guard.ThrowIf.Argument.IsNull(template);
        _template = template;
        _links = template.Links.Select(Copy).ToList();
        Signals = template.Connections;
    }

    /// <summary>The template's signals.</summary>
    public ImmutableArray<AsuTemplateConnection> Signals { get; }

    /// <summary>The template's units with the modules added in the draft.</summary>
    public ImmutableArray<DbAsuNodeTemplateUnit> Units => _template.Units.AddRange(_modules);

    /// <summary>The layout of the units and the ties of the draft, with no addresses kept in reserve.</summary>
    public TemplateLayout<AsuTemplateConnection> Layout => TemplateLayout<AsuTemplateConnection>.Of(Units, _links, Signals, 0);

    /// <summary>The unit id the next module added gets.</summary>
    internal int NextUnitId() => Units.Select(unit => unit.UnitId).DefaultIfEmpty(0).Max() + 1;

    /// <summary>Adds the module <paramref name="module"/>, whose unit id is set, to the draft.</summary>
    internal void Add(DbAsuNodeTemplateModule module)
    {
        Guard.ThrowIf.Argument.IsNull(module);
        _modules.Add(module);
    }

    /// <summary>
    /// Ties the signal <paramref name="signal"/> to the port <paramref name="portId"/> of the unit
    /// <paramref name="holder"/>, after the signals on that port; a tie the signal had is dropped.
    /// </summary>
    internal void Tie(AsuTemplateConnection signal, DbAsuNodeTemplateUnit holder, int portId)
    {
        Guard.ThrowIf.Argument.IsNull(signal);
        Guard.ThrowIf.Argument.IsNull(holder);
        _links.RemoveAll(link => link.SignalUnitId == signal.Unit.UnitId && link.TrainId == signal.Connection.TrainId);
        var order = _links.Where(link => link.ControllerUnitId == holder.UnitId && link.PortId == portId)
            .Select(link => link.SortOrder)
            .DefaultIfEmpty(0)
            .Max() + 1;
        _links.Add(new DbAsuNodeTemplateLink
        {
            SignalUnitId = signal.Unit.UnitId,
            TrainId = signal.Connection.TrainId,
            ControllerUnitId = holder.UnitId,
            PortId = portId,
            SortOrder = order,
        });
    }

    /// <summary>Writes the modules added and the ties of the draft into the template.</summary>
    public void Apply()
    {
        foreach (var module in _modules)
            _template.Children.Add(module);
        _modules.Clear();
        _template.ReplaceLinks(_links.Select(Copy).ToImmutableArray());
    }

    private static DbAsuNodeTemplateLink Copy(DbAsuNodeTemplateLink link) => new()
    {
        SignalUnitId = link.SignalUnitId,
        TrainId = link.TrainId,
        ControllerUnitId = link.ControllerUnitId,
        PortId = link.PortId,
        SortOrder = link.SortOrder,
    };
}
