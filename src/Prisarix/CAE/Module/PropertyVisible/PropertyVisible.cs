/*
 * Supplies property-visibility filters. The nested provider shows a property only while
 * wall-following routing is enabled.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.PropertyVisible;

public class PropertyVisible
{
    public sealed class IsRoutingAlongWalls : IFilterPropertyProvider
    {
        private readonly IRoutingAlongWallsProvider _routingAlongWalls;
        public IsRoutingAlongWalls(IRoutingAlongWallsProvider routingAlongWalls)
        {
            Guard.ThrowIf.Argument.IsNull(routingAlongWalls, nameof(routingAlongWalls));
            _routingAlongWalls = routingAlongWalls;
        }

        /// <summary>
        /// Read from the injected provider on every access, so it reflects the current setting
        /// rather than a cached one.
        /// </summary>
        public bool Visible => _routingAlongWalls.RoutingAlongWalls;
    }
}
