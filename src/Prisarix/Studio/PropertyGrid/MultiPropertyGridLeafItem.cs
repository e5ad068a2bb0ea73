/*
 * Leaf of the grouping tree that wraps exactly one object. GetObjects yields only that object, so
 * node items can collect their leaves' objects.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.PropertyGrid;

internal sealed class MultiPropertyGridLeafItem : ItemCompositeSingleImage, IMultiPropertyGridItem
{
    public MultiPropertyGridLeafItem(object wrappedObject)
    {
        Guard.ThrowIf.Argument.IsNull(wrappedObject);
        Object = wrappedObject;
    }

    internal object Object { get; }
    
    public IEnumerable<object> GetObjects()
    {
        yield return Object;
    }
}
