using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Signals;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>The seats of a cabinet layout's own part type, what the signal search bar reads and merges.</summary>
public static class CabinetSignalControllers
{
    /// <summary>
    /// Names the seats of one cabinet layout, each placed signal with its part and port,
    /// a part without one by its title alone.
    /// </summary>
    public static SignalControllers Of(CabinetLayout layout)
    {
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        // Parts with a placed signal give one seat per signal carrying the port's line and whether
        // the port is single-signal; parts with none give one seat of title only, empty label and
        // marking, and no port line.
        return new SignalControllers(SignalSeats.Of<ControllerPart, SignalControllers.Place>(CabinetController.Of(layout).SelectMany(controller => controller.Parts), part => part.Fill,
            (part, port, placed) => new(part.Title, port.Label, placed.Marking, new SignalControllers.PortLine(part.LineOf(port), !port.TakesMany)),
            part => new(part.Title, string.Empty, string.Empty, null)), layout.Masks);
    }
}
