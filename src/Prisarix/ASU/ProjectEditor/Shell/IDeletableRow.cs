using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// A project row the user can delete, or be refused to.
/// </summary>
public interface IDeletableRow : IProjectRow, IKeyedRow<TreeRowKey>
{
    /// <summary>False - the row may not be deleted.</summary>
    bool CanDelete { get; }

    /// <summary>The question asked before the deletion.</summary>
    string DeleteQuestion { get; }

    /// <summary>Whether the deletion removes the row's content too.</summary>
    bool DeletesContent { get; }

    /// <summary>
    /// Defaults to false, so a row must opt in to being deleted in a group.
    /// </summary>
    bool CanDeleteWithOthers { get; }

    /// <summary>Deletes the row.</summary>
    bool Delete();
}

public static class ItemExtensions
{
    /// <summary>Closest element without parent.</summary>
    public static IItem Root(this IItem row)
    {
        // Only the argument is checked; the loop's null test never fires afterwards, so the result
        // is never null.
        Guard.ThrowIf.Argument.IsNull(row);
        var item = row;
        // Walks parent links until one is null; a cycle in the parents would never end.
        while (true)
            if (item?.Parent is { } parent)
                item = parent;
            else break;
        return item;
    }
}
