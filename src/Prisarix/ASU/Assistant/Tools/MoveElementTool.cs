using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// The move_element tool: one element, or nodes by instance name, into
/// another system element. Every move is checked first; a check that fails
/// names the places the model offers, and a move the project does not take
/// is a failure that names what the call had already moved.
/// </summary>
public static class MoveElementTool
{
    public static MoveElementResult Run(AssistantContext context, MoveElementArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var target = ElementNumbers.Find(model, ToolArgs.Required(args.Into, "into"));
        // Exactly one of element and nodes must be given; default or empty nodes count as none.
        var element = ToolArgs.Optional(args.Element);
        var nodes = args.Nodes is { IsDefaultOrEmpty: false } given
            ? given
            : ImmutableArray<string>.Empty;
        if ((element is null) == nodes.IsEmpty)
        {
            throw new ToolFailure(
                "invalid_argument",
                "Give exactly one of element, nodes");
        }

        var moved = element is null
            ? MoveNodes(model, nodes, target)
            : MoveElement(model, ElementNumbers.Find(model, element), target);
        return new MoveElementResult(model.Systems.FullNumber(target), moved);
    }

    private static ImmutableArray<string> MoveElement(
        AsuProjectModel model,
        DbAsuSystemElement element,
        DbAsuSystemElement target)
    {
        // An element already directly under the target is reported as moved without being checked
        // or moved.
        if (element.ParentElementId == target.DbId)
        {
            return ImmutableArray.Create(model.Systems.FullNumber(element));
        }

        var branches = ImmutableArray.Create(Branch.Of(element));
        var what = model.Systems.FullNumber(element);
        // The check throws with the places the model offers, so a failed check leaves the project
        // untouched.
        Check(model, branches, target, what);

        if (!Move(model, branches, target))
        {
            throw NotTaken(model, what, target, ImmutableArray<DbAsuNodeInstance>.Empty);
        }

        return ImmutableArray.Create(model.Systems.FullNumber(element));
    }

    private static ImmutableArray<string> MoveNodes(
        AsuProjectModel model,
        ImmutableArray<string> names,
        DbAsuSystemElement target)
    {
        // Every name is resolved before any check, so one unknown name fails the call with nothing
        // moved.
        var nodes = names
            .Select(name => NodeNames.Find(model, ToolArgs.Filled(name, "nodes")))
            // A node named twice moves once.
            .GroupBy(node => node.DbId)
            .Select(same => same.First())
            .ToImmutableArray();

        // Nodes with no element form one group keyed by null and are checked and moved together.
        var places = nodes
            .Where(node => node.Element?.DbId != target.DbId)
            // Nodes already in the target stay; the rest go in groups by
            // the element they stand in.
            .GroupBy(node => node.Element?.DbId)
            .Select(group => group.ToImmutableArray())
            .ToImmutableArray();

        // Every group is checked before the first move, so a check that
        // fails leaves the project untouched.
        foreach (var group in places)
        {
            Check(model, BranchesOf(group), target, NamesOf(group));
        }

        // A move the project does not take names the nodes the call moved
        // before it.
        var moved = ImmutableArray.CreateBuilder<DbAsuNodeInstance>(nodes.Length);
        foreach (var group in places)
        {
            // A refused group stops the loop; earlier groups stay moved and are named in the
            // failure.
            if (!Move(model, BranchesOf(group), target))
            {
                throw NotTaken(model, NamesOf(group), target, moved.ToImmutable());
            }

            moved.AddRange(group);
        }

        // The answer names every distinct node given, including those already in the target.
        return nodes.Select(node => node.InstanceName).ToImmutableArray();
    }

    private static void Check(
        AsuProjectModel model,
        ImmutableArray<Branch> branches,
        DbAsuSystemElement target,
        string what)
    {
        if (!model.Branches.CanMove(branches, target))
        {
            throw new ToolFailure(
                "invalid_argument",
                $"{what} cannot stand in {model.Systems.FullNumber(target)}",
                ElementNumbers.Candidates(model, model.Branches.PlacesToMove(branches)));
        }
    }

    private static bool Move(
        AsuProjectModel model,
        ImmutableArray<Branch> branches,
        DbAsuSystemElement target) =>
        model.Attempt(() => model.Branches.Move(branches, target));

    private static ToolFailure NotTaken(
        AsuProjectModel model,
        string what,
        DbAsuSystemElement target,
        ImmutableArray<DbAsuNodeInstance> moved) =>
        new(
            "refused",
            $"The project did not take {what} into {model.Systems.FullNumber(target)}" +
            (moved.IsEmpty ? string.Empty : $"; the call moved {NamesOf(moved)} there"));

    private static ImmutableArray<Branch> BranchesOf(ImmutableArray<DbAsuNodeInstance> nodes) =>
        nodes.Select(Branch.Of).ToImmutableArray();

    private static string NamesOf(ImmutableArray<DbAsuNodeInstance> nodes) =>
        string.Join(", ", nodes.Select(node => node.InstanceName));
}
