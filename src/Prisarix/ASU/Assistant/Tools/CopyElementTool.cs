using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using ComponentBranch = Prisarix.ASU.Core.ProjectModel.Systems.Branch;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The copy_element tool (<see href="_docs/prompts/designer/tools/COPY_ELEMENT.md">COPY_ELEMENT</see>), which
/// copies a branch of the systems tree into its parent or into another place that can hold it, as many times as the call asks.</summary>
public static class CopyElementTool
{
    /// <summary>Copies the element's branch and names what it made.</summary>
    /// <exception cref="ToolFailure">The element stands nowhere, is a system, cannot stand in the target, or the project copied it nowhere.</exception>
    public static CopyElementResult Run(AssistantContext context, CopyElementArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        var element = ElementNumbers.Find(model, ToolArgs.Required(args.Element, "element"));
        var count = ToolArgs.Count(args.Count);
        var full = model.Systems.FullNumber(element);

        // ParentOf gives null only for a system, so a null parent is refused here before any
        // target is looked up.
        var parent = model.Systems.ParentOf(element)
                     ?? throw new ToolFailure("invalid_argument",
                                              full + " is a system: a system stands only at the root, and the project copies none");

        var into = ToolArgs.Optional(args.Into);
        // Without an "into" argument the copy lands beside the original, in its own parent.
        var target = into is null ? parent : ElementNumbers.Find(model, into);

        var branches = ImmutableArray.Create(ComponentBranch.Of(element));
        var places = model.Branches.PlacesToCopy(branches);

        // The target must be one of the places the project offers for this branch; the refusal
        // lists those places as candidates for the next call.
        if (places.All(place => place.DbId != target.DbId))
        {
            throw new ToolFailure("invalid_argument",
                                  full + " cannot stand in " + model.Systems.FullNumber(target),
                                  ElementNumbers.Candidates(model, places));
        }

        // Each copy is a call of its own; the first call that copies nothing ends the run and names the copies made so far.
        var copies = ImmutableArray.CreateBuilder<string>(count);

        while (copies.Count < count)
        {
            var copy = CopyOnce(model, branches, target);

            if (copy is null)
            {
                // Copies made before the refusal stay in the project; the message names them so
                // the caller knows what exists.
                throw new ToolFailure("refused",
                                      "The project did not copy " + full + " into " + model.Systems.FullNumber(target) +
                                      (copies.Count is 0 ? string.Empty : "; the call made the copies " + string.Join(", ", copies)));
            }

            copies.Add(copy);
        }

        return new CopyElementResult(copies.MoveToImmutable());
    }

    /// <summary>One copy of the branches into the target, named by the full number of what it copied; null when it copied nothing.</summary>
    private static string? CopyOnce(AsuProjectModel model, ImmutableArray<ComponentBranch> branches, DbAsuSystemElement target)
    {
        var copies = ImmutableArray<ComponentBranch>.Empty;

        // The copy runs inside Attempt, and an empty result counts as a failed attempt, so a copy
        // that made nothing returns null.
        if (!model.Attempt(() => { copies = model.Branches.Copy(branches, target); return !copies.IsEmpty; }))
        {
            return null;
        }

        // Only the first copied branch is looked up; the call passes a single branch, so one copy
        // names one element.
        var key = copies[0].Key.Id;
        var copied = model.Systems.ElementsInOrder.FirstOrDefault(element => element.DbId == key)
                     ?? throw new InvalidOperationException("The copy " + key + " is not in the systems tree");

        return model.Systems.FullNumber(copied);
    }
}
