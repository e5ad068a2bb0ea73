using Prisarix.Heating.Nets.HtDeviceNodes;

namespace Prisarix.Heating.Nets.Module
{
    /// <summary>
    /// A device node item of smooth pipe cases (registers).
    /// </summary>
    public interface IHtSmoothPipeCaseDeviceNodeItem : IHtDeviceNodeItemBase
    {
    }
}
