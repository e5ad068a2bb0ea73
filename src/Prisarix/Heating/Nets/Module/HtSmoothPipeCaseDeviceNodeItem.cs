/*
 * Node item type for smooth pipe cases; it adds nothing to its base class and interface.
 */
using Prisarix.Heating.Nets.HtDeviceNodes;

namespace Prisarix.Heating.Nets.Module
{
    public class HtSmoothPipeCaseDeviceNodeItem : HtDeviceNodeItemBase, IHtSmoothPipeCaseDeviceNodeItem
    {
        
    }
}
