using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     One device inside a cabinet, with its modules flattened beside it: the
///     unit of the cabinet's slot graph.
/// </summary>
public sealed class CabinetController
{
    private CabinetController(
        string cabinetPosition, string title,
        ControllerPart controller, ImmutableArray<ControllerPart> modules)
    {
        CabinetPosition = cabinetPosition;
        Title = title;
        Controller = controller;
        Modules = modules;
        // Parts always starts with the controller, so Parts[0] is the controller and Parts[i + 1]
        // is Modules[i]. Insert returns a new array and leaves Modules untouched.
        Parts = modules.Insert(0, controller);
    }

    /// <summary>
    ///     The position of the cabinet the controller stands in; empty for a
    ///     controller of a black box.
    /// </summary>
    public string CabinetPosition { get; }

    /// <summary>
    ///     The caption of the controller as it stands in the cabinet's room.
    /// </summary>
    public string Title { get; }

    /// <summary>
    ///     The controller itself.
    /// </summary>
    public ControllerPart Controller { get; }

    /// <summary>
    ///     The modules installed into the controller, in their slot order.
    /// </summary>
    public ImmutableArray<ControllerPart> Modules { get; }

    /// <summary>
    ///     The controller and its modules, as one row set of a slot graph.
    /// </summary>
    public ImmutableArray<ControllerPart> Parts { get; }

    /// <summary>
    ///     Gets the controllers a cabinet room shows, from both a node's and a
    ///     project's controllers and the modules of theirs.
    /// </summary>
    /// <param name="layout">The cabinet arrangement.</param>
    public static ImmutableArray<CabinetController> Of(CabinetLayout layout)
    {
        Guard.ThrowIf.Argument.IsNull(layout);
        // The black box's controllers come first, then each cabinet's in layout order. Black-box
        // controllers carry an empty cabinet position and no links.
        return Of(layout.BlackBox).AddRange(layout.Cabinets.SelectMany(contents => Of(contents)));
    }

    /// <summary>
    ///     Gets the controllers one cabinet's room shows, from both a node's and
    ///     a project's controllers and the modules of theirs; none of them
    ///     carries the links drawn between them.
    /// </summary>
    /// <param name="contents">The cabinet's contents, without a network.</param>
    public static ImmutableArray<CabinetController> Of(CabinetContents contents)
    {
        Guard.ThrowIf.Argument.IsNull(contents);
        // With no network, every controller keeps its part exactly as ControllerPart.Of built it,
        // with no links added.
        return Of(
            contents.Cabinet.Position, contents.NodeControllers,
            contents.ProjectControllers, network: null);
    }

    /// <summary>
    ///     Gets the controllers one cabinet's room shows, with every one of them
    ///     carrying the links drawn between it and the rest of <paramref name="network"/>.
    /// </summary>
    /// <param name="contents">The cabinet's contents; its connections leave the network from here.</param>
    /// <param name="network">The bus/interface network of the project.</param>
    public static ImmutableArray<CabinetController> Of(CabinetContents contents, DeviceNetwork network)
    {
        Guard.ThrowIf.Argument.IsNull(contents);
        Guard.ThrowIf.Argument.IsNull(network);
        return Of(
            contents.Cabinet.Position, contents.NodeControllers,
            contents.ProjectControllers, network);
    }

    /// <summary>
    ///     Gets the controllers the cabinet room of a black box shows.
    /// </summary>
    /// <param name="box">The black box.</param>
    public static ImmutableArray<CabinetController> Of(BlackBox box)
    {
        Guard.ThrowIf.Argument.IsNull(box);
        // A black box has only node controllers, so the project controllers passed here are empty.
        return Of(string.Empty, box.NodeControllers, [], network: null);
    }

    /// <summary>
    ///     Gets the controllers the cabinet room of a black box shows, with every one
    ///     of them carrying the links drawn between it and the rest of <paramref name="network"/>.
    /// </summary>
    /// <param name="box">The black box; its connections leave the network from here.</param>
    /// <param name="network">The bus/interface network of the project.</param>
    public static ImmutableArray<CabinetController> Of(BlackBox box, DeviceNetwork network)
    {
        Guard.ThrowIf.Argument.IsNull(box);
        Guard.ThrowIf.Argument.IsNull(network);
        return Of(string.Empty, box.NodeControllers, [], network);
    }

    private static ImmutableArray<CabinetController> Of(
        string cabinetPosition, ImmutableArray<NodeController> nodeControllers,
        ImmutableArray<ProjectController> projectControllers, DeviceNetwork? network)
    {
        // Node controllers always come before project controllers, each group in its source order.
        // An empty input on both sides gives an empty array. The modules get no links; only the
        // controller part carries them.
        return
        [
            .. nodeControllers.Select(controller => new CabinetController(
                cabinetPosition,
                controller.Title(),
                Linked(ControllerPart.Of(controller), network, NetworkKey.Of(controller.Node, controller.Unit)),
                [.. controller.Modules.Select(ControllerPart.Of)])),

            .. projectControllers.Select(controller => new CabinetController(
                cabinetPosition,
                controller.Row.Title(),
                Linked(ControllerPart.Of(controller), network, NetworkKey.Of(controller.Row)),
                [.. controller.Modules.Select(ControllerPart.Of)]))
        ];
    }

    /// <summary>
    /// A null network returns the part unchanged, so the links are only added when a network is
    /// given.
    /// </summary>
    private static ControllerPart Linked(ControllerPart part, DeviceNetwork? network, NetworkKey device)
    {
        return network is null ? part : part.WithLinks(SlotLinks.Of(network, device));
    }
}
