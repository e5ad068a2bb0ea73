using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// The place_complex tool: the controllers a node brings into a cabinet,
/// or with no cabinet given into the black box. The answer reports the
/// node and the cabinet's position, none for the black box; a placement
/// the project does not take is a failure.
/// </summary>
public static class PlaceComplexTool
{
    public static PlaceComplexResult Run(AssistantContext context, PlaceComplexArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var node = NodeNames.Find(model, ToolArgs.Required(args.Node, "node"));

        // A node bringing no controller has nothing to place; its signals are placed by connect
        // instead.
        if (!node.BringsControllers())
        {
            throw new ToolFailure(
                "invalid_argument",
                $"{node.InstanceName} brings no controller and no module that stands by itself: " +
                "its signals wait for a controller of a cabinet, and connect puts them there");
        }

        // A blank cabinet means the black box, reported as a null position.
        var cabinet = string.IsNullOrWhiteSpace(args.Cabinet)
            ? null
            : CabinetPositions.Find(model, args.Cabinet);

        // Only when the place actually changes, so a repeated call leaves
        // the project as it is.
        if (node.Cabinet?.DbId != cabinet?.DbId && !model.Cabinets.Place(node, cabinet))
        {
            throw new ToolFailure(
                "refused",
                $"The project did not take the controllers of {node.InstanceName} " +
                $"into {cabinet?.Position ?? "the black box"}");
        }

        return new PlaceComplexResult(node.InstanceName, cabinet?.Position);
    }
}
