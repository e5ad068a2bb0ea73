/*
 * Hooks a predicate into the property grid that returns false for item containers owned by a data
 * joint, an SCS cable output, an SCS cable slave or a trace segment, and true for every other
 * item.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Module;
using Prisarix.ModuleBase;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.SCS;

[Component]
[PublicAPI]
public sealed class ScsTreeFilter : CwComponent, IScsTreeFilter
{
    public override void Initialize()
    {
        PropertyGrid.RedundantFilter = TreeFilter;
    }

    /// <summary>
    /// Anything that is not an ItemContainer passes. For containers, only the type of the
    /// container's owner is checked.
    /// </summary>
    private bool TreeFilter(IItem item)
    {
        var containerItem = item as ItemContainer;
        if (containerItem is null)
        {
            return true;
        }

        var containerOwner = containerItem.ContainerOwner;
        if (containerOwner is IDataJoint)
        {
            return false;
        }

        if (containerOwner is ScsCableOut)
        {
            return false;
        }

        if (containerOwner is ScsCableSlave)
        {
            return false;
        }

        if (containerOwner is TraceSegment)
        {
            return false;
        }


        return true;
    }
}
