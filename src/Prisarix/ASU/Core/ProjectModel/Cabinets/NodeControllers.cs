/*
 * Lays out a node's template against the node's connections using the project address reserve,
 * then wraps each controller layout in a NodeController whose markings come from the project masks
 * and the cabinet position.
 */
namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Layout;
using Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Derivation of node controller units.
/// </summary>
public static class NodeControllers
{
    /// <summary>
    /// Gets the controller units of the node.
    /// </summary>
    public static ImmutableArray<NodeController> Controllers(
        this DbAsuNodeInstance node,
        LayoutSettings settings,
        string cabinetPosition)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(cabinetPosition);

        DbAsuNodeTemplate? template = node.Template;
        // A node without a template has no units to lay out, so it yields an empty array instead
        // of throwing.
        if (template == null)
        {
            return ImmutableArray<NodeController>.Empty;
        }

        TemplateLayout<DeviceConnection> layout = TemplateLayout<DeviceConnection>.Of(
            template,
            node.Connections(),
            settings.AddressReserve);

        // Controllers keep the layout's order, and the same masks and cabinet position mark each
        // unit and its modules.
        return layout.Controllers
            .Select(controller => new NodeController(node, controller, cabinetPosition, settings.Masks))
            .ToImmutableArray();
    }
}
