using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// The move_cabinet tool: a cabinet to another system element of its
/// project. The answer reports the cabinet's position and the full number
/// of the system element it now stands under.
/// </summary>
public static class MoveCabinetTool
{
    public static MoveCabinetResult Run(AssistantContext context, MoveCabinetArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var cabinet = CabinetPositions.Find(model, ToolArgs.Required(args.Cabinet, "cabinet"));
        var element = ElementNumbers.Find(model, ToolArgs.Required(args.Element, "element"));

        // A cabinet already under the element is left as it is, so repeating the call succeeds
        // without asking the project to move it.
        if (cabinet.Element?.DbId != element.DbId && !model.Cabinets.Move(cabinet, element))
        {
            throw new ToolFailure(
                "refused",
                $"The project did not take cabinet {cabinet.Position} into {model.Systems.FullNumber(element)}");
        }

        // The full number is read after the move, so it is the element the cabinet now stands
        // under.
        return new MoveCabinetResult(cabinet.Position, model.Systems.FullNumber(element));
    }
}
