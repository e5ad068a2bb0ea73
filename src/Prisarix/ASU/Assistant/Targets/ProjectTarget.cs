using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Assistant.Targets;

/// <summary>
/// The one thing a rename or a delete looks for: an element by number, a node by name, a cabinet
/// by position or a device in a cabinet by address.
/// </summary>
public abstract class ProjectTarget
{
    public abstract string Rename(RenameArgs args);

    public abstract string Delete();

    protected ProjectTarget(AsuProjectModel model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        Model = model;
    }

    protected AsuProjectModel Model { get; }

    /// <summary>
    /// Finds the one named thing; nothing or more than one is a failure.
    /// </summary>
    public static ProjectTarget Find(AsuProjectModel model,
        string? element, string? node, string? cabinet, string? device)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        // Exactly one of the four selectors must be given; none or several fail before any lookup.
        return ToolArgs.ExactlyOne<ProjectTarget>(
            ("element", element, number => new ElementTarget(model, ElementNumbers.Find(model, number))),
            ("node", node, name => new NodeTarget(model, NodeNames.Find(model, name))),
            ("cabinet", cabinet, position => new CabinetTarget(model, CabinetPositions.Find(model, position))),
            ("device", device, address => new DeviceTarget(model, CabinetDeviceAddresses.Find(model, address))));
    }

    protected static string NameOf(RenameArgs args)
    {
        ThrowIf.Argument.IsNull(args, nameof(args));
        // Code or title given to a non-element is refused, not ignored, so a misrouted rename
        // never half-applies.
        if (args.Code is not null || args.Title is not null)
            throw new ToolFailure("invalid_argument", "Only an element takes code and title; give name");
        return ToolArgs.Required(args.Name, "name");
    }
}
