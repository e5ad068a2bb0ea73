using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;

/// <summary>
/// Снимок выбранного узла дерева объектов модели в форме, переживающей
/// пересборку всего дерева.
/// </summary>
/// <remarks>
/// Снимок несет два независимых ключа восстановления:
/// 1) путь текстов — каждый сегмент пути хранит Text и Ordinal (позиция среди
///    сиблингов с этим же Text).
/// 2) AcId, который переданная функция вернула для выбранного узла.
/// Поиск сначала ищет узел по AcId в разделе верхнего уровня из пути
/// (если раздел не найден — во всём дереве), затем идёт по пути сегментов.
/// Если путь обрывается — возвращается последний найденный узел пути,
/// чтобы попытка выбора не была полной потерей выбора.
/// </remarks>
internal sealed class TreeItemSelection
{
    private readonly GlobalId? _acId;
    private readonly IReadOnlyList<PathSegment> _path;

    private TreeItemSelection(GlobalId? acId, IReadOnlyList<PathSegment> path)
    {
        _acId = acId;
        _path = path;
    }

    /// <summary>
    /// Returns null when nothing is selected, so callers have no selection to restore.
    /// </summary>
    public static TreeItemSelection? Capture(IItem? item, Func<IItem, GlobalId?> getAcId)
    {
        if (item is null)
        {
            return null;
        }

        var segments = new List<PathSegment>();
        // The path runs from the selected item up to the root and is reversed below, so index 0 is
        // the root and index 1 the top-level section.
        for (var current = item; current is not null; current = current.Parent)
        {
            segments.Add(new PathSegment(current.Text, GetOrdinal(current)));
        }

        segments.Reverse();

        return new TreeItemSelection(getAcId(item), segments);
    }

    public IItem? FindIn(IItem root, Func<IItem, GlobalId?> getAcId)
    {
        if (_acId is { } acId)
        {
            var searchScope = GetAcIdSearchScope(root);
            var byAcId = FindByAcId(searchScope, acId, getAcId);
            if (byAcId is not null)
            {
                return byAcId;
            }
        }

        return FindByPath(root);
    }

    /// <summary>
    /// Counts earlier siblings with the same Text only: for children A, B, A the second A gets
    /// ordinal 1, and B gets 0.
    /// </summary>
    private static int GetOrdinal(IItem item)
    {
        if (item.Parent is null)
        {
            return 0;
        }

        var ordinal = 0;
        foreach (var child in item.Parent.Children)
        {
            if (ReferenceEquals(child, item))
            {
                break;
            }

            if (child.Text == item.Text)
            {
                ordinal++;
            }
        }

        return ordinal;
    }

    private IItem GetAcIdSearchScope(IItem root)
    {
        // Narrowing to the top-level section keeps a matching AcId under another section from
        // being picked first; if the section is gone, the whole tree is searched.
        if (_path.Count > 1 && FindChild(root, _path[1]) is { } section)
        {
            return section;
        }

        return root;
    }

    private static IItem? FindByAcId(IItem scope, GlobalId acId, Func<IItem, GlobalId?> getAcId)
    {
        var stack = new Stack<IItem>();
        stack.Push(scope);

        while (stack.Count > 0)
        {
            var item = stack.Pop();

            if (getAcId(item) == acId)
            {
                return item;
            }

            if (item is IItemComposite composite)
            {
                var children = composite.Children;
                // Children are pushed in reverse so they pop in their own order, making the search
                // depth-first and preorder.
                for (var i = children.Count - 1; i >= 0; i--)
                {
                    stack.Push(children[i]);
                }
            }
        }

        return null;
    }

    private IItem FindByPath(IItem root)
    {
        var lastFound = root;

        // Starts at 1 because segment 0 is the root itself, which is assumed to match the given
        // root.
        for (var i = 1; i < _path.Count; i++)
        {
            var segment = _path[i];
            var next = FindChild(lastFound, segment);
            if (next is null)
            {
                // A broken path returns the deepest node reached, at worst the root itself, never
                // null.
                break;
            }

            lastFound = next;
        }

        return lastFound;
    }

    private static IItem? FindChild(IItem item, PathSegment segment)
    {
        if (item is not IItemComposite composite)
        {
            return null;
        }

        IItem? lastMatchingText = null;
        var currentOrdinal = 0;

        foreach (var child in composite.Children)
        {
            if (child.Text != segment.Text)
            {
                continue;
            }

            if (currentOrdinal == segment.Ordinal)
            {
                return child;
            }

            lastMatchingText = child;
            currentOrdinal++;
        }

        // If fewer same-Text siblings exist than the ordinal needs, the last one is taken instead
        // of failing.
        return lastMatchingText;
    }

    private readonly record struct PathSegment(string Text, int Ordinal);
}
