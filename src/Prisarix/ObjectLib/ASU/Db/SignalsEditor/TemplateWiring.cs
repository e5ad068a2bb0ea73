using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;

namespace Prisarix.ObjectLib.ASU.Db.SignalsEditor;

/// <summary>
/// Ties signals of a draft of a node template to the ports of its controllers and modules.
/// </summary>
public sealed class TemplateWiring
{
    private readonly TemplateDraft _draft;

    /// <summary>The wiring of the draft <paramref name="draft"/>.</summary>
    public TemplateWiring(TemplateDraft draft)
    {
        Guard.ThrowIf.Argument.IsNull(draft);
        _draft = draft;
    }

    /// <summary>
    /// Ties the signals <paramref name="signals"/> to the ports of the controller or module <paramref name="unit"/>,
    /// aiming at the port <paramref name="portId"/> (0 for any port that fits), and tells what was done.
    /// </summary>
    public DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit> Connect(ImmutableArray<AsuTemplateConnection> signals,
        DbAsuNodeTemplateUnit unit, int portId)
    {
        Guard.ThrowIf.Argument.IsNull(unit);
        var layout = _draft.Layout.Controllers.FirstOrDefault(controller =>
            TemplateUnits.Instance.Equals(controller.Unit, unit)
            || controller.Modules.Any(module => TemplateUnits.Instance.Equals(module.Unit, unit)));
        var plan = layout?.PlanDrop(signals, unit, DropAim.OnPort(portId), signal => signal.Key)
            ?? DropPlan<AsuTemplateConnection, DbAsuNodeTemplateUnit>.Nowhere(signals, signal => signal.Key);
        foreach (var move in plan.Moves)
            _draft.Tie(move.Signal, move.Host, move.PortId);
        return plan;
    }
}
