using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

/// <summary>
/// Перенос и копирование ветвей графа проекта.
/// </summary>
public sealed class ProjectBranches
{
    private readonly IProjectStore _store;
    private readonly ProjectTreeCache _tree;
    private readonly ProjectMarksCache _marks;

    internal ProjectBranches(IProjectStore store, ProjectTreeCache tree, ProjectMarksCache marks)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(marks);

        _store = store;
        _tree = tree;
        _marks = marks;
    }

    /// <summary>
    /// Элементы графа, куда можно перенести <paramref name="branches"/>.
    /// </summary>
    public ImmutableArray<DbAsuSystemElement> PlacesToMove(ImmutableArray<Branch> branches)
    {
        var tree = _tree.Current;

        // Checked against one snapshot of the tree, so every candidate target is judged on the
        // same state.
        return tree.ElementsInOrder.Where(target => CanMove(tree, branches, target)).ToImmutableArray();
    }

    /// <summary>
    /// Можно ли перенести <paramref name="branches"/> в <paramref name="target"/> — та же проверка,
    /// что в <see cref="PlacesToMove"/>.
    /// </summary>
    public bool CanMove(ImmutableArray<Branch> branches, DbAsuSystemElement target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        return CanMove(_tree.Current, branches, target);
    }

    /// <summary>
    /// Переносит ветви в <paramref name="target"/>.
    /// </summary>
    /// <returns>
    /// <c>true</c>, если всё перенесено; иначе <c>false</c>, и хранилище не тронуто.
    /// </returns>
    public bool Move(ImmutableArray<Branch> branches, DbAsuSystemElement target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        var tree = _tree.Current;
        // All checks run before any save, so on false nothing has been written.
        if (!CanMove(tree, branches, target))
            return false;

        // Branches are moved in the given order, which decides the sort orders and any numbered
        // codes they get.
        var placement = new BranchPlacement(tree, target, _marks);
        foreach (var branch in branches)
            branch.MoveInto(target, placement, _store);

        return true;
    }

    /// <summary>
    /// Элементы графа, куда можно вставить <paramref name="branches"/>.
    /// </summary>
    public ImmutableArray<DbAsuSystemElement> PlacesToCopy(ImmutableArray<Branch> branches)
    {
        var tree = _tree.Current;

        return tree.ElementsInOrder.Where(target => CanPut(tree, branches, target)).ToImmutableArray();
    }

    /// <summary>
    /// Копирует <paramref name="branches"/> в <paramref name="target"/>.
    /// </summary>
    /// <returns>
    /// Копии ветвей <paramref name="branches"/> в том же порядке; пусто, если вставить нельзя.
    /// </returns>
    public ImmutableArray<Branch> Copy(ImmutableArray<Branch> branches, DbAsuSystemElement target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        var tree = _tree.Current;
        // Copying skips the "already in target" check that moving has, so a copy may go into the
        // branches' own parent.
        if (!CanPut(tree, branches, target))
            return ImmutableArray<Branch>.Empty;

        return BranchCopy.Run(tree, _store, branches, new BranchPlacement(tree, target, _marks));
    }

    /// <summary>
    /// Перенести можно то, что можно положить в <paramref name="target"/>, если оно уже не лежит там.
    /// </summary>
    private static bool CanMove(ProjectTree tree, ImmutableArray<Branch> branches, DbAsuSystemElement target)
        => CanPut(tree, branches, target) && branches.All(branch => branch.ParentId != target.DbId);

    private static bool CanPut(ProjectTree tree, ImmutableArray<Branch> branches, DbAsuSystemElement target)
        => branches.Length > 0
        && branches.All(branch => branch.ParentId == branches[0].ParentId)
        && branches.Select(branch => branch.Key).Distinct().Count() == branches.Length
        && branches.All(branch => branch.FitsInto(target))
        && !branches.Any(branch => branch.Holds(tree, target)); // внутрь себя — никуда
}
