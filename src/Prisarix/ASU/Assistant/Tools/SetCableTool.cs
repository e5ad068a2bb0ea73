using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>set_cable</c> puts a cable on lines of the project: on the lines named, or on those beneath an element that lack one.
/// </summary>
public static class SetCableTool
{
    /// <summary>Puts the required cable on the chosen lines.</summary>
    public static SetCableResult Run(AssistantContext context, SetCableArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        // The cable record is resolved before the lines, so an unknown cable fails before the
        // lines are checked.
        var chosen = LineCables.Find(context.Catalog, ToolArgs.Required(args.Cable, "cable"));
        var lines = LinesOf(model, args);
        var cable = chosen.Bring<IDbObject>();

        // Every chosen line is handed over in one call; a false return is reported as a refusal
        // for the whole set, not line by line.
        return model.Cables.SetCable(lines.Select(line => line.Key).ToImmutableArray(), cable)
            ? new SetCableResult(LineCables.Describe(cable), lines.Select(line => line.Head.Marking).ToImmutableArray())
            : throw new ToolFailure("refused", "The project did not take the cable for every line: read them anew with " + "get_cables");
    }

    /// <summary>What the arguments choose: the named lines of the project, or those without a cable beneath the element.</summary>
    private static ImmutableArray<CableLine> LinesOf(AsuProjectModel model, SetCableArgs args)
    {
        // A blank element counts as not given.
        var element = string.IsNullOrWhiteSpace(args.Element) ? null : args.Element;

        // Lines and element are exclusive: both given or neither given falls through to the
        // refusal.
        return
            args.Lines is { IsDefaultOrEmpty: false } markings && element is null ? Marked(model.Cables.Lines(), markings)
            : element is { } number && args.Lines is not { IsDefaultOrEmpty: false } ? WithoutCable(model, number)
            : throw new ToolFailure("invalid_argument", "Give exactly one of lines, element");
    }

    /// <summary>The named lines, read anew from the project, no one twice.</summary>
    private static ImmutableArray<CableLine> Marked(ImmutableArray<CableLine> all, ImmutableArray<string> markings) =>
        markings.Select(marking => CableLineAddresses.Find(all, marking)).Distinct().ToImmutableArray();

    /// <summary>The lines of the element without a cable; a refusal when there is none.</summary>
    private static ImmutableArray<CableLine> WithoutCable(AsuProjectModel model, string number)
    {
        // Only lines with no cable are taken, so lines that already carry a cable under the
        // element stay unchanged.
        var unset = model.Cables.LinesUnder(ElementNumbers.Find(model, number)).Where(line => line.Cable is null).ToImmutableArray();

        return unset.IsEmpty
            ? throw new ToolFailure("refused", "No line under " + number + " lacks a cable: give lines to change a chosen one, " + "get_cables" + " lists them")
            : unset;
    }
}
