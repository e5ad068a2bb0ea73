using Prisarix.ASU.Core.ProjectModel.Tables;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Снимок строк разбора сигналов проекта, собранный из дерева проекта
/// (<see cref="ProjectTreeCache"/>). Последний снимок запоминается вместе
/// с деревом, из которого собран.
/// </summary>
internal sealed class SignalRowsCache
{
    private readonly ProjectTreeCache _tree;

    private ProjectTree? _lastTree;
    private SignalRows? _lastRows;

    public SignalRowsCache(ProjectTreeCache tree)
    {
        Guard.ThrowIf.Argument.IsNull(tree);
        _tree = tree;
    }

    /// <summary>Строки разбора сигналов текущего дерева.</summary>
    public SignalRows Current => Of(_tree.Current);

    /// <summary>
    /// Строки разбора сигналов <paramref name="tree"/>. Для того же дерева
    /// отдаётся запомненный снимок, для другого собирается новый.
    /// </summary>
    public SignalRows Of(ProjectTree tree)
    {
        Guard.ThrowIf.Argument.IsNull(tree);
        // The snapshot is reused only for the same tree instance. A tree that is equal but a
        // different object builds a new snapshot and replaces the stored one.
        if (_lastRows is not null && ReferenceEquals(_lastTree, tree))
            return _lastRows;

        // Only the single last tree is remembered. Switching between two trees rebuilds the
        // snapshot on every switch.
        var rows = new SignalRows(tree.SignalLinks, tree.SignalActions);
        // The tree and rows are assigned together after the build, so a build that throws leaves
        // the previous pair in place.
        _lastTree = tree;
        _lastRows = rows;
        return rows;
    }
}
