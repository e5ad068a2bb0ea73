using Prisarix.ASU.Assistant.Targets;
using Prisarix.ASU.Bridge.Contract.Tools;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>rename</c> gives a new name to what names one: an element, a node, a cabinet or a device.
/// </summary>
public static class RenameTool
{
    /// <summary>Renames the single target the arguments name, and reports what the project names now.</summary>
    public static RenameResult Run(AssistantContext context, RenameArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        // ProjectTarget.Find receives all four names, so resolving to a single target happens
        // there; the result holds what Rename returns.
        return new RenameResult(ProjectTarget.Find(context.Model, args.Element, args.Node, args.Cabinet, args.Device).Rename(args));
    }
}
