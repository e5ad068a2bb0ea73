/*
 * Treats one system element and its subtree as a branch that can be tested against a target, moved
 * under it or mapped to its copy. Moves share a BranchPlacement, so branches moved together get
 * distinct codes and consecutive sort orders.
 */
using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

internal sealed class ElementBranch : Branch
{
    private readonly DbAsuSystemElement _element;

    public ElementBranch(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);

        _element = element;
    }

    public override ProjectRowKey Key => _element.Key();

    internal override int ParentId => _element.ParentElementId;

    internal override bool FitsInto(DbAsuSystemElement target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        // Only the two kinds decide here; the target's current children are not checked.
        return _element.Kind.CanPlace(target.Kind);
    }

    internal override bool Holds(ProjectTree tree, DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(element);

        var visited = new HashSet<int>(); // битое дерево зацикливается; лишняя защита ничего не стоит
        // Climbs from the given element through its parents. Meeting the wrapped element,
        // including at the start, means the target lies inside this branch, which CanPut forbids.
        for (var current = tree.FindElement(element.DbId);
             current is not null && visited.Add(current.DbId);
             current = tree.FindElement(current.ParentElementId))
        {
            if (current.DbId == _element.DbId)
                return true;
        }

        return false;
    }

    internal override void MoveInto(DbAsuSystemElement target, BranchPlacement placement, IProjectStore store)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(placement);
        Guard.ThrowIf.Argument.IsNull(store);

        // An empty code gets the kind's next code, and a code already used among the target's
        // children gets a counter.
        _element.Code = placement.CodeFor(_element.Kind, _element.Code);
        _element.ParentElementId = target.DbId;
        _element.SortOrder = placement.NextElementOrder();
        store.Save(_element);
    }

    internal override void Gather(ProjectTree tree, BranchContents contents)
    {
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(contents);

        // Each element under this one brings its nodes and cabinets along.
        foreach (var element in tree.ElementsUnder(_element))
        {
            contents.Elements.Add(element);
            contents.Nodes.AddRange(tree.NodesOf(element.DbId));
            contents.Cabinets.AddRange(tree.CabinetsOf(element.DbId));
        }
    }

    internal override Branch CopyIn(BranchCopy copy)
    {
        Guard.ThrowIf.Argument.IsNull(copy);

        return Of(copy.ElementOf(_element));
    }
}
