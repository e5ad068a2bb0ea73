/*
 * Treats a single node instance as a branch: it fits any element whose kind can hold nodes,
 * contains nothing, and moving it reattaches it to the target with the next node sort order.
 */
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

internal sealed class NodeBranch : Branch
{
    private readonly DbAsuNodeInstance _node;

    public NodeBranch(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        _node = node;
    }

    public override ProjectRowKey Key => _node.Key();

    /// <summary>
    /// A node without an element reports 0 here, and CanPut requires every branch to share one
    /// parent id.
    /// </summary>
    internal override int ParentId => _node.Element?.DbId ?? 0;

    internal override bool FitsInto(DbAsuSystemElement target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        return target.Kind.CanHoldNodes();
    }

    /// <summary>
    /// A node has no children, so no target lies inside it.
    /// </summary>
    internal override bool Holds(ProjectTree _, DbAsuSystemElement __) => false;

    internal override void MoveInto(DbAsuSystemElement target, BranchPlacement placement, IProjectStore store)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(placement);
        Guard.ThrowIf.Argument.IsNull(store);

        // No code is reassigned for a node; only its owner and sort order change.
        _node.Element = target;
        _node.SortOrder = placement.NextNodeOrder();
        store.Save(_node);
    }

    internal override void Gather(ProjectTree _, BranchContents contents)
    {
        Guard.ThrowIf.Argument.IsNull(contents);

        contents.Nodes.Add(_node);
    }

    internal override Branch CopyIn(BranchCopy copy)
    {
        Guard.ThrowIf.Argument.IsNull(copy);

        return Of(copy.NodeOf(_node));
    }
}
