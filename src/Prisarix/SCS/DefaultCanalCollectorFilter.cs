/*
 * Accepts a grooming space for a canal only when the space type is not EMPTY, and throws if either
 * argument is null.
 */
using Prisarix.ObjectLib.WireCommon.Canals.Canal;

namespace Prisarix.SCS
{
    public sealed class DefaultCanalCollectorFilter : ISpecCanalCollectorFilter
    {
        public bool IsSupportedSpace(IScsCanal canal, GroomingSpaceItem spaceItem)
        {
            Guard.ThrowIf.Argument.IsNull(spaceItem, nameof(spaceItem));
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            return spaceItem.SpaceType != GroomingSpaceTypeEnum.EMPTY;
        }
    }
}
