using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Lookups in the rows of a tree given by its roots.
/// </summary>
public static class TreeRoots
{
    /// <summary>
    /// The row of the tree whose key is <paramref name="key"/>, or null when no row has it; the rows are searched
    /// depth first from the first root.
    /// </summary>
    public static IItem? Find(this ImmutableArray<IItem> roots, TreeRowKey key)
    {
        if (roots.IsDefault)
            return null;

        var stack = new Stack<IItem>();
        for (var index = roots.Length - 1; index >= 0; index--)
            stack.Push(roots[index]);

        while (stack.Count > 0)
        {
            var item = stack.Pop();
            if (item is IKeyedRow<TreeRowKey> row && Equals(row.Key, key))
                return item;

            if (item is IItemComposite { Children: { } children })
            {
                var list = new List<IItem>(children);
                for (var index = list.Count - 1; index >= 0; index--)
                    stack.Push(list[index]);
            }
        }

        return null;
    }
}
