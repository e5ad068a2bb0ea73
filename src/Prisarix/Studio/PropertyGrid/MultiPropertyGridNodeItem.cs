/*
 * Category or root node of the grouping tree, found by Id and holding its caption without the
 * count suffix. GetObjects lazily flattens the objects of every grid-item child at any depth, so
 * it reflects the children at the time it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.PropertyGrid;

public sealed class MultiPropertyGridNodeItem : ItemCompositeSingleImage, IMultiPropertyGridItem
{
    internal MultiPropertyGridNodeItem(string text, string id)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Guard.ThrowIf.Argument.IsNull(id);
        PureText = text;
        Id = id;
    }

    internal string Id { get; }

    internal string PureText { get; }

    public IEnumerable<object> GetObjects()
    {
        return Children.OfType<IMultiPropertyGridItem>().SelectMany(i => i.GetObjects());
    }
}
