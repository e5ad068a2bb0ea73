using System.Collections.Immutable;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Read/write access to the current selection of the edit view.
/// </summary>
internal interface IEditorSelection
{
    ImmutableArray<IItem> SelectedItems { get; }
    /// <summary>
    /// Null unless exactly one item is selected and it is a project row.
    /// </summary>
    IProjectRow SelectedRow { get; }
    /// <summary>
    /// Items that are not project rows are dropped, so this may be shorter than SelectedItems.
    /// </summary>
    ImmutableArray<IProjectRow> SelectedRows { get; }

    /// <summary>The <paramref name="row"/>'s branch above it.</summary>
    ImmutableArray<TreeRowKey> RowsAbove(IProjectRow row);

    IItem Find(TreeRowKey key);
    void Select(IItem row);
    void Refresh();
    void Rebuild(ImmutableArray<TreeRowKey> keys);

    /// <summary>Shows all the <paramref name="keys"/> at once.</summary>
    void ShowTrees(ImmutableArray<TreeRowKey> keys);

    /// <summary>
    /// Showing one key replaces the whole rebuilt set with that key alone.
    /// </summary>
    void Show(TreeRowKey key);
    void ShowInProject(TreeRowKey key);
    void Reveal(TreeRowKey key);
}
